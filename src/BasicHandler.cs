/*
 * Declares an empty class with only a parameterless constructor.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class BasicHandler
    {
        public BasicHandler()
        {
        }
    }
}
