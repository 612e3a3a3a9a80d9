/*
 * Base class for splitting level logic by function. Every lifecycle hook is an empty virtual, so a
 * subclass overrides only the stages it needs, and any hook it skips does nothing. m_Loader is
 * protected for subclasses, and nothing here assigns it.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Splitting level logic into different component by function  
	/// </summary>
	public class LevelComponent
	{
        protected ResLoader m_Loader;

        public LevelComponent()
        {
            
        }

        public virtual void OnLevelInit()
		{
		    
		}

        public virtual void OnLevelPoolInited()
        {

        }

        public virtual void OnLevelStart()
        {

        }

        public virtual void OnLevelPlaying()
        {

        }

        /// <summary>
        /// The only hook that takes an argument: the per-frame elapsed time.
        /// </summary>
        public virtual void OnLevelTick(float deltaTime)
        {

        }

        public virtual void OnLevelReset()
        {

        }

        public virtual void OnLevelRevive()
        {

        }

        public virtual void OnLevelPass()
        {

        }

        public virtual void OnLevelOver()
        {

        }

        /// <summary>
        /// seems useless but important for data recycle
        /// </summary>
        public virtual void OnLevelClean()
        {

        }
    }
}
