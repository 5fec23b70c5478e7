/*
 * Activates the boards array one entry per second, starting after a one-second wait, and ends the
 * coroutine after the last entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoardEnableer : MonoBehaviour
{
    public GameObject[] boards;

    private int i;

    private void Start()
    {
        StartCoroutine(EnableBoards());
    }

    private IEnumerator EnableBoards()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            boards[i].SetActive(true);
            i++;
            if (i >= boards.Length)
            {
                break;
            }
        }
    }

    private void Update()
    {
    }
}
