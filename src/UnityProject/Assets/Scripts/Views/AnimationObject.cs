/*
 * Wraps an instance of a prefab that carries a Sprite. It places the instance with a depth derived
 * from y, plays an up or down clip chosen by character index, and mirrors it for facing right.
 * Dispose raises Disposing, destroys the instance and clears IsAlive.
 */
using System;
using FennoRo;
using FennoRo.Models;
using UnityEngine;

namespace FennoRo.Views
{
    /// <summary>
    /// アニメーションされるオブジェクトクラス
    /// </summary>
    public class AnimationObject : IDisposable, IAnimationObject
    {
        private GameObject _targetObject;
        private Sprite _sprite;
        private int _characterIndex;
        private bool _prevIsUp;

        public event Action Disposing;
        public bool IsAlive { get; private set; }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="prefabPath">プレハブのパス.</param>
        public AnimationObject(string prefabPath, int characterIndex)
        {
            var obj = Resources.Load(prefabPath, typeof(GameObject));
            _targetObject = UnityEngine.Object.Instantiate(obj) as GameObject;
            _sprite = _targetObject.GetComponent<Sprite>();
            _characterIndex = characterIndex;
            IsAlive = true;
        }

        public void SetPosition(float x, float y)
        {
            // Larger y goes further back. For example, y 100 gives z -10 and y 0 gives z -20.
            var z = y / 10 - 20;
            _targetObject.transform.localPosition = new Vector3(x, y, z);
        }

        /// <summary>
        /// 向きを設定する.
        /// </summary>
        /// <param name="isRight">左右の向き.</param>
        /// <param name="isUp">上下の向き.</param>
        public void SetDirection(bool isRight, bool isUp)
        {
            // A clip restarts only when the up state flips. _prevIsUp starts false, so a first
            // call with isUp false plays nothing. Character 3 uses clip 6 for up and clip 7 for
            // down.
            if (isUp && !_prevIsUp)
            {
                _sprite.PlayAnim(2 * _characterIndex);
            }
            else if (!isUp && _prevIsUp)
            {
                _sprite.PlayAnim(2 * _characterIndex + 1);
            }
            _prevIsUp = isUp;

            if (isRight)
            {
                // Facing right is shown by mirroring the image horizontally with a negative x
                // scale.
                _targetObject.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                _targetObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// 廃棄する.
        /// </summary>
        public void Dispose()
        {
            // 廃棄直前通知を飛ばす
            if (Disposing != null) Disposing();

            // オブジェクトを破棄して存在を消す
            UnityEngine.Object.Destroy(_targetObject);
            // Disposing fires before the destroy, so handlers still see the live object. IsAlive
            // then reports false.
            IsAlive = false;
        }
    }
}
