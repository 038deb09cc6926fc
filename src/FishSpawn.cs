using UnityEngine;

/// <summary>
/// Places the fish in rows down the sea, species by species, so deeper species are met deeper.
/// </summary>
public class FishSpawn : MonoBehaviour
{
    // One prefab per species; its index is its tag and its trophy slot.
    public GameObject[] fishPrefabs;

    public int fishPerSpecies = 4;
    public float top = -8;
    public float rowSpacing = 4;
    public float visibleRange = 15;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < fishPrefabs.Length * fishPerSpecies; i++)
        {
            // A fixed layout: rows alternate between the left, middle and right of the screen.
            Vector3 pos = new Vector3((i % 3 - 1) * PlayerPrefsManager.instance.x / 2, top - rowSpacing * i, 0);
            Instantiate(fishPrefabs[i / fishPerSpecies], pos, Quaternion.identity, transform);
        }
        updateFish();
    }

    /// <summary>
    /// Hooked fish ride in the net, so every child here is free; only those near the camera stay active.
    /// </summary>
    public void updateFish()
    {
        float cameraY = Camera.main.transform.position.y;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform fish = transform.GetChild(i);
            fish.gameObject.SetActive(Mathf.Abs(fish.position.y - cameraY) < visibleRange);
        }
    }
}
