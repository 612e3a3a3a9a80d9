/*
 * Holds five editable colour arrays, for walls, ground and the wall normal, bounce and die states,
 * as a ScriptableObject asset.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    [Serializable]
    public class CustomColorConfig : ScriptableObject
    {
        [SerializeField]
        public Color[] WallColor;
        [SerializeField]
        public Color[] GroundColor;
        [SerializeField]
        public Color[] WallNormalColor;
        [SerializeField]
        public Color[] WallBounceColor;
        [SerializeField]
        public Color[] WallDieColor;
    }
}
