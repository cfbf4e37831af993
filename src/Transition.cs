/*
 * Holds inspector references to starter objects and a ShootHearts component; its lifecycle methods
 * are empty.
 */
using UnityEngine;
using System.Collections;

public class Transition : MonoBehaviour {

    public GameObject[] gameStarters;
    public ShootHearts shootHearts;

    public void Awake()
    {
    }

    // Use this for initialization
    public void Start()
    {
    }
    private IEnumerator wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    public void EndScreen()
    {

    }
}
