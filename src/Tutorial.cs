/*
 * Runs an on-screen driving tutorial in phases held in currentPhase: 0 teaches the gas button, 1
 * teaches holding NOS while pressing gas, and -1 ends it. UI buttons report presses by name
 * through ButtonPressed and ButtonUnpressed, and world triggers call EventTriggered with a number.
 * Each lesson closes through a coroutine that hides its hints after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public Transform buttonsParent;

    public int currentPhase;    // "0" default, "-1" end, "1" is nos

    [Space(10)]
    public GameObject backGas;
    public GameObject dialogGas;
    public GameObject buttonGas;
    public bool gasButtonPressed;

    [Space(10)]
    public GameObject backNos;
    public GameObject dialogNos;
    public GameObject dialogBoost;
    public GameObject buttonNos;
    public bool nosButtonPressed;
    private bool nosHold;

    private void Start()
    {
        backGas.SetActive(true);
        dialogGas.SetActive(true);
        buttonGas.GetComponent<Animator>().enabled = true;
        currentPhase = 0;
    }

    public void ButtonPressed(string name)
    {
        switch(name)
        {
            case "Gas":

                if (currentPhase == 0)
                {
                    // gasButtonPressed makes the gas lesson close only once; later gas presses in
                    // phase 0 start no more coroutines.
                    if (!gasButtonPressed)
                    {
                        gasButtonPressed = true;
                        StartCoroutine(HideGasTutorial());
                    }
                }
                else if (currentPhase == 1)
                {
                    if (!nosButtonPressed)
                    {
                        // In the NOS phase, a gas press counts only while NOS is held, that is,
                        // between a NOS press and its release.
                        if (nosHold)
                        {
                            nosButtonPressed = true;
                            StartCoroutine(HideNOSTutorial());
                        }
                    }
                }

                break;

            case "NOS":

                if (currentPhase == 1)
                {
                    dialogNos.SetActive(false);
                    // Holding NOS swaps the hint to the boost dialog and moves the animation from
                    // the NOS button to the gas button. Releasing NOS in ButtonUnpressed swaps
                    // both back.
                    dialogBoost.SetActive(true);

                    buttonNos.GetComponent<Animator>().enabled = false;
                    buttonGas.GetComponent<Animator>().enabled = true;

                    nosHold = true;
                }

                break;
        }
    }

    public void ButtonUnpressed(string name)
    {
        switch (name)
        {
            case "Gas":
                break;

            case "Brake":
                break;

            case "NOS":

                if (currentPhase == 1)
                {
                    dialogNos.SetActive(true);
                    dialogBoost.SetActive(false);

                    buttonNos.GetComponent<Animator>().enabled = true;
                    buttonGas.GetComponent<Animator>().enabled = false;

                    nosHold = false;
                }

                break;

        }
    }

    IEnumerator HideGasTutorial()
    {
        yield return new WaitForSeconds(1);

        backGas.SetActive(false);
        dialogGas.SetActive(false);
        buttonGas.GetComponent<Animator>().enabled = false;
        // Disabling the Animator leaves the button at whatever scale it last set, so the scale is
        // reset to one by hand.
        buttonGas.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    IEnumerator HideNOSTutorial()
    {
        yield return new WaitForSeconds(1);

        // Phase -1 makes EventTriggered ignore every later event, and neither button handler acts
        // any more.
        currentPhase = -1;

        backNos.SetActive(false);
        dialogNos.SetActive(false);

        buttonNos.GetComponent<Animator>().enabled = false;
        buttonNos.GetComponent<RectTransform>().localScale = Vector3.one;

        dialogBoost.SetActive(false);
        buttonGas.GetComponent<Animator>().enabled = false;
        buttonGas.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    public void EventTriggered(int num)
    {
        if (currentPhase < 0)
            return;

        // Events 0 and 2, and any other number besides 1, change nothing.
        switch(num)
        {
            case 0:     // Nothing.

                break;

            case 1:     // Start Nos Tutorial.

                currentPhase = 1;
                backNos.SetActive(true);
                dialogNos.SetActive(true);
                buttonNos.GetComponent<Animator>().enabled = true;

                break;

            case 2:     // Nothing.

                break;
        }
    }
}
