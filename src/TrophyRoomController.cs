/*
 * Builds a trophy-room list of fish items from a JSON array kept in PlayerPrefs. Each item shows a
 * fish sprite if that fish is collected, or a shadow sprite if not. Start creates one prefab
 * instance per array entry under listFish, so child i always matches entry i, and updateList
 * relies on that. checkNew marks a fish as collected and new, and Update shows imageNew while any
 * entry is new. hideTrophyRoom clears the new flags and writes the array back.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using UnityEngine.SceneManagement;


public class TrophyRoomController : MonoBehaviour
{
    public GameObject trophyRoom;
    public Transform listFish;
    public GameObject fishItemPrefab;
    public GameObject imageNew;
    private Fish[] fishNew;
    private String TROPHY_ROOM = "trophy_room";

    // Start is called before the first frame update
    void Start()
    {
        // When nothing has been saved yet, getTrophyRoom returns the fallback string "[]".
        fishNew = JsonHelper.fromJson(getTrophyRoom());
        if (fishNew.Length == 0)
        {
            // An empty list becomes 38 slots, and that count also fixes the sprite names used,
            // fish0 to fish37 and shadow0 to shadow37.
            fishNew = new Fish[38];
        }
        for (int i = 0; i < fishNew.Length; i++)
        {
            Fish fish = fishNew[i];
            // Null slots are replaced in place with a fresh Fish, so later code can read fields of
            // every entry without null checks.
            if (fish == null)
            {
                fish = new Fish();
                fishNew[i] = fish;
            }
            GameObject fishObj = Instantiate(fishItemPrefab, Vector3.zero, Quaternion.identity, listFish);
            Image fishImage = fishObj.transform.Find("FishImage").GetComponent<Image>();
            Text newText = fishObj.transform.Find("NewText").GetComponent<Text>();
            newText.gameObject.SetActive(fish.isNew);
            Sprite sprite;
            if (fish.collected)
            {
                // The sprite name comes from the array index: entry 5 uses "fish5" when collected
                // and "shadow5" otherwise.
                sprite = loadSpriteFromMulti("Sprites/fish", "fish" + i);
            }
            else
            {
                sprite = loadSpriteFromMulti("Sprites/fish", "shadow" + i);
            }
            fishImage.sprite = sprite;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The loop stops at the first new fish with imageNew on; imageNew ends off only when no
        // entry is new.
        for (int i = 0; i < fishNew.Length; i++)
        {
            if (fishNew[i].isNew)
            {
                imageNew.SetActive(true);
                break;
            }
            else
            {
                imageNew.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Reloads every sprite at the path on each call and returns the first one whose name matches,
    /// or null when none does.
    /// </summary>
    private Sprite loadSpriteFromMulti(String path, String name)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>(path);
        foreach (Sprite s in sprites)
        {
            if (s.name == name)
            {
                return s;
            }
        }
        return null;
    }

    private void updateList()
    {
        for (int i = 0; i < fishNew.Length; i++)
        {
            // Assumes the children are still in the order Start created them.
            GameObject fishObj = listFish.GetChild(i).gameObject;
            Image fishImage = fishObj.transform.Find("FishImage").GetComponent<Image>();
            Text newText = fishObj.transform.Find("NewText").GetComponent<Text>();
            newText.gameObject.SetActive(fishNew[i].isNew);
            Sprite sprite;
            if (fishNew[i].collected)
            {
                sprite = loadSpriteFromMulti("Sprites/fish", "fish" + i);
            }
            else
            {
                sprite = loadSpriteFromMulti("Sprites/fish", "shadow" + i);
            }
            fishImage.sprite = sprite;
        }
    }

    /// <summary>
    /// Only the first collection of a fish marks it new; calling again for a collected fish changes
    /// nothing.
    /// </summary>
    public void checkNew(int x)
    {
        if (!fishNew[x].collected)
        {
            fishNew[x].collected = true;
            fishNew[x].isNew = true;
        }
    }
    public void showTrophyRoom()
    {
        SoundController.instance.playSoundClick();
        trophyRoom.SetActive(true);
        updateList();
    }

    public void hideTrophyRoom()
    {
        SoundController.instance.playSoundClick();
        // The new flags are cleared before saving, so new markers last until the room is closed.
        for (int i = 0; i < fishNew.Length; i++)
        {
            if (fishNew[i].isNew)
            {
                fishNew[i].isNew = false;
            }
        }
        saveTrophyRoom();
        trophyRoom.SetActive(false);
    }

    public void saveTrophyRoom()
    {
        setTrophyRoom(fishNew);
    }

    private String getTrophyRoom()
    {
        return PlayerPrefs.GetString(TROPHY_ROOM, "[]");
    }

    private void setTrophyRoom(Fish[] fishs)
    {
        PlayerPrefs.SetString(TROPHY_ROOM, JsonHelper.toJson(fishs));
    }
}
