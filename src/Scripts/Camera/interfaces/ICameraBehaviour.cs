/*
 * Defines a camera behaviour that moves the Transform it is given.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Camera
{
    internal interface ICameraBehaviour
    {   
		//移動
        void Move(Transform transform);
    }
}
