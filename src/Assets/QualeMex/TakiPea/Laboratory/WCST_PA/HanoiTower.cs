/*
 * Creates three disk objects under the left peg when the scene starts, keeps them in diskList and
 * initializes each with its creation order 0, 1 or 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class HanoiTower : MonoBehaviour
{

    public GameObject hanoiDisk;
    public Transform hanoiDiskParentLeft, hanoiDiskParentCenter, hanoiDiskParentRight;
    List<GameObject> diskList;
    // Start is called before the first frame update
    void Start()
    {
        newHanoiTower();
    }

    public void newHanoiTower()
    {
        diskList = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject element = GameObject.Instantiate(hanoiDisk, hanoiDiskParentLeft);
            element.GetComponent<HanoiDisk>().newHanoiDisk(i);
            diskList.Add(element);
        }
    }
}
