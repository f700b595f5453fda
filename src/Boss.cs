/*
 * Serializable pairing of a boss prefab with its color, editable inside asset arrays.
 */
using System;
using UnityEngine;


    [Serializable]
    public class Boss
    {
        public GameObject bossPrefab;
        public Color bossColor;
    }
