/*
 * Level component that owns one ground object picked at random from the ground table. OnLevelInit
 * allocates a loader once and loads a ground kept hidden. OnLevelStart shows it, OnLevelClean
 * hides it, and OnLevelOver picks again and shows the result. A new instance is made only when the
 * pick's prefab name differs from the last one; a repeat pick keeps the existing object.
 */
namespace SydaTia.Game
{
	using Ixberex;
	using UnityEngine;

	public class GroundCtrller : LevelComponent
	{
		private GameObject m_ObjGround;
		private string m_LastGroundName;

		public override void OnLevelInit()
		{
			base.OnLevelInit();
			if (m_Loader == null) m_Loader = ResLoader.Allocate(GetType().Name);
			LoadGround();
		}

		public override void OnLevelStart()
		{
			base.OnLevelStart();
			m_ObjGround.SetActive(true);
		}

		void LoadGround()
		{
			var rand = RandomHelper.Range(0, TDSceneGroundTable.dataList.Count);
			var data = TDSceneGroundTable.dataList[rand];
			if (data == null)
			{
				Log.e("TDGround null");
				return;
			}
			var name = data.prefabName;
			if (name != m_LastGroundName)
			{
				// The old ground is destroyed before the new one is created, and CleanLevel also
				// clears the remembered name.
				CleanLevel();
				var obj = m_Loader.LoadSync(name);
				m_ObjGround = GameObject.Instantiate(obj, TMonoSingleton<GameplayMgr>.S.trsRootEntity) as GameObject;
				m_ObjGround.transform.position = data.groundPos;
				m_ObjGround.transform.localEulerAngles = data.groundAngle;
				m_ObjGround.transform.localScale = Vector3.one * data.scale;
				m_LastGroundName = name;

				// It stays hidden until OnLevelStart or OnLevelOver turns it on.
				m_ObjGround.SetActive(false);
			}
		}

		public override void OnLevelClean()
		{
			base.OnLevelClean();
			m_ObjGround.SetActive(false);
		}

		void CleanLevel()
		{
			if (m_ObjGround != null)
			{
				Object.Destroy(m_ObjGround);
				m_LastGroundName = null;
				m_ObjGround = null;
			}
		}

		public override void OnLevelOver()
		{
			base.OnLevelOver();
			LoadGround();
			m_ObjGround.SetActive(true);
		}
	}
}
