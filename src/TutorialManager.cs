/*
 * Shows a tutorial: InitialiseTutorial turns on the tutorial canvas at once, and a coroutine waits
 * two seconds before turning on the panel whose name matches the given string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public Canvas tutorialCanvas;
    public GameObject SwipeTutorial, TapTutorial, BoostTutorial, CombatTutorial;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitialiseTutorial(string tutorialType)
    {
        tutorialCanvas.gameObject.SetActive(true);
        StartCoroutine(ShowTutorial(tutorialType));
    }

    IEnumerator ShowTutorial(string tutorialType)
    {
        yield return new WaitForSeconds(2f);
        
        // Names are compared exactly, so an unknown name leaves the canvas on with no panel, and
        // each call starts its own coroutine.
        if(tutorialType == "SwipeTutorial")
        {
            SwipeTutorial.SetActive(true);
        }
        if(tutorialType == "TapTutorial")
        {
            TapTutorial.SetActive(true);
        }
        if(tutorialType == "BoostTutorial")
        {
            BoostTutorial.SetActive(true);
        }
        if(tutorialType == "CombatTutorial")
        {
            CombatTutorial.SetActive(true);
        }
    }

}
