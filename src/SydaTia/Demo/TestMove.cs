/*
 * Demo slingshot on a rigidbody driven by mouse drag. Pressing records the start point, and
 * holding turns the drag into an XZ-plane impulse and draws a two-point aim line. Releasing plays
 * the fire animation and applies the impulse. Once 0.5 seconds have passed after firing and the
 * speed is 0.01 or less, a reset is scheduled half a second later; R resets at once. With bCapY
 * the body cannot gain upward speed or rise above its start height.
 */
namespace SydaTia.Demo
{
	using System;
	using UnityEngine;
	using SydaTia.Game;

	public class TestMove : MonoBehaviour
	{
		public Animation m_Anim;
		public Rigidbody rigidbody;
		public LineRenderer line;

		public float _slingPower = 200;
		Vector3 _touchPoint, _impulse, _initPos;
		public bool bCapY = true;
		bool _bFired = false;
		float _fRunTime;
		void Start()
		{
			_initPos = transform.position;
			line.gameObject.SetActive(false);
			_bFired = false;
		}

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
				_touchPoint = Input.mousePosition;
			else if (Input.GetMouseButton(0))
			{
				UpdateImpulse(Input.mousePosition);
				UpdateTrajectory();
			}
			else if (Input.GetMouseButtonUp(0))
			{
				m_Anim.Play("anim_fire");
				_bFired = true;
				_fRunTime = 0;
				line.gameObject.SetActive(false);
				rigidbody.isKinematic = false;
				rigidbody.AddForce(_impulse, ForceMode.Impulse);
				_impulse = Vector3.zero;
			}

			if (Input.GetKeyDown(KeyCode.R))
			{
				Reset();
			}

			if (_bFired && _fRunTime > 0.5f)
			{
				if (rigidbody.velocity.magnitude <= 0.01f)
				{
					// Cleared at once, so one delayed reset is queued, not one a frame.
					_bFired = false;
					this.CallWithDelay(() =>
					{
						Reset();
					}, 0.5f);
				}
			}
			_fRunTime += Time.deltaTime;
		}

		void FixedUpdate()
		{
			if (bCapY)
			{
				var p = rigidbody.velocity;
				p.y = Mathf.Min(0, p.y);
				rigidbody.velocity = p;
			}
		}

		void LateUpdate()
		{
			if (bCapY)
			{
				var p = transform.position;
				p.y = Mathf.Min(p.y, _initPos.y);
				transform.position = p;
			}
		}


		/// <summary>
		/// The drag is measured against 35% of the screen size on each axis and clamped to length 1
		/// before scaling. On a 1000-pixel-wide screen, dragging 175 px left gives x = 175/350 =
		/// 0.5, pointing opposite the drag, which the default power of 200 turns into 100. Screen y
		/// becomes world z.
		/// </summary>
		void UpdateImpulse(Vector3 pos)
		{
			_impulse = _touchPoint - pos;
			_impulse.x /= Screen.width * 0.35f;
			_impulse.y /= Screen.height * 0.35f;
			_impulse.z = 0;
			if (_impulse.magnitude > 1)
				_impulse.Normalize();
			_impulse *= _slingPower;
			_impulse = new Vector3(_impulse.x, 0, _impulse.y);
		}

		void UpdateTrajectory()
		{
			line.gameObject.SetActive(true);
			if (line != null)
			{
				// Dividing by the power gives a direction of length at most 1, so the aim line
				// reaches at most 8 units.
				var dir = _impulse / _slingPower;
				line.SetPosition(0, transform.position + Vector3.forward * 0.1f);
				line.SetPosition(1, transform.position + dir * 8f - Vector3.forward * 0.1f);
			}

			// The cannon turns to face the shot only once the impulse is longer than 1, which
			// keeps tiny drags from spinning it.
			if (_impulse.sqrMagnitude > 1)
			{
				m_Anim.transform.parent.LookAtXZ(-1 * _impulse);
			}
		}


		public void Reset()
		{
			rigidbody.isKinematic = true;
			_bFired = false;
			_fRunTime = 0;
			transform.position = _initPos;
			transform.localEulerAngles = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		}

	}
}
