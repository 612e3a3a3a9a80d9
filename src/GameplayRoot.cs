/*
 * MonoBehaviour holding one private flag and no behaviour.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class GameplayRoot : MonoBehaviour
    {
        bool m_IsGame;
    }
}
