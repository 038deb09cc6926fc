/*
 * Counts the catch once the hook is back. Each child of this object is treated as a caught fish.
 * All are hidden, then each is revealed by its own delayed coroutine, which plays its animation,
 * floats a "+$" text and adds its reward to a running sum. Half a second after the last reveal,
 * showMoneyReward opens the earnings dialog with the sum, records each fish in the trophy room,
 * resets the fish, saves and ends the trip. With no children the trip ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetController : MonoBehaviour
{
    Transform[] fishs;

    Transform textAnimationGroup;

    double moneyReward;

    float delay = 0.5f;
    // Use this for initialization
    void Start()
    {
        textAnimationGroup = GameObject.Find("TextAnimationGroup").transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void calculateMoney()
    {
        fishs = new Transform[transform.childCount];
        if (fishs.Length == 0)
        {
            FindObjectOfType<Fishing>().endFishing();
            return;
        }

        for (int i = 0; i < fishs.Length; i++)
        {
            fishs[i] = transform.GetChild(i);
            fishs[i].gameObject.SetActive(false);
            // Fish i appears at 0.5 + 0.1·i seconds. Three fish appear at 0.5, 0.6 and 0.7 s, and
            // the dialog opens at 1.2 s.
            float d = delay + 0.1f * i;
            StartCoroutine(setAnim(fishs[i], d, i));

            if (i == fishs.Length - 1)
            {
                Invoke("showMoneyReward", d + 0.5f);
            }
        }
    }

    IEnumerator setAnim(Transform trans, float delay, int i)
    {
        yield return new WaitForSeconds(delay);
        trans.gameObject.SetActive(true);
        FishController fishController = trans.GetComponent<FishController>();
        fishController.calculate = true;

        fishController.anim.enabled = true;
        fishController.anim.SetBool("Calculate", true);
        //show text
        Transform textAnimationTran = textAnimationGroup.GetChild(i);
        textAnimationTran.GetComponent<TextAnimation>().playAnimationWithText("+$" + string.Format("{0:n0}", fishController.reward));
        moneyReward += fishController.reward;
        SoundController.instance.playSoundCoin();


    }

    void showMoneyReward()
    {
        FindObjectOfType<MoneyEarnedDialog>().showDialog(moneyReward);
        // Cleared after being passed on, so the next trip sums from zero.
        moneyReward = 0;

        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            FishController fish = transform.GetChild(i).GetComponent<FishController>();

            // The fish's tag string is parsed as an integer id for the trophy room.
            FindObjectOfType<TrophyRoomController>().checkNew(int.Parse(fish.gameObject.tag));

            fish.resetPosition();
        }

        FindObjectOfType<TrophyRoomController>().saveTrophyRoom();

        FindObjectOfType<Fishing>().endFishing();

    }
}
