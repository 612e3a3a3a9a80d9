/*
 * At Start, begins a shine on this object's Image. It passes 0.8 and two random values, one
 * between 0.1 and 1.7 and one between 0.9 and 1.2.
 */
using Ixberex;
using System;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class StarSprite : MonoBehaviour
	{
        private Image m_Image;

		// Use this for initialization
		void Start () 
		{
			m_Image = GetComponent<Image> ();

			Anim.PlayShine (m_Image,
				0.8f,
				RandomHelper.Range(0.1f, 1.7f),
				RandomHelper.Range(0.9f, 1.2f));
		}
	}
}
