/*
 * Serializable holder for one tutorial's lines of text, editable inside inspector arrays.
 */
using UnityEngine;


    [System.Serializable]
    public class Tutorial 
    {
        public string[] tutorialText;
    }
