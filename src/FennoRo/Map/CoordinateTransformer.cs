/*
 * Maps integer tile coordinates to 2D view positions and back with a 2x2 linear map. The
 * constructor stores the longitude vector as the first column and the latitude vector as the
 * second, then precomputes the inverse once. Convert multiplies by the matrix, and ConvertBack
 * multiplies by the inverse and rounds each axis to the nearest tile.
 */
namespace FennoRo.Map
{
    using System;
    using FennoRo.Models;
    using UnityEngine;

    /// <summary>
    /// 座標変換用透過行列。(a b; c, d)
    /// </summary>
    public struct Matrix2x2
    {
        public float m00;
        public float m01;
        public float m10;
        public float m11;

        public float Determinant
        {
            get
            {
                return this.m00 * this.m11 - this.m01 * this.m10;
            }
        }

        /// <summary>
        /// Uses the 2x2 inverse (d, -b; -c, a) / det. A zero determinant, from parallel axis
        /// vectors, gives infinite or NaN entries.
        /// </summary>
        public Matrix2x2 Invert()
        {
            var inverse = new Matrix2x2();
            var det = this.Determinant;
            inverse.m00 = this.m11 / det;
            inverse.m01 = -this.m01 / det;
            inverse.m10 = -this.m10 / det;
            inverse.m11 = this.m00 / det;

            return inverse;
        }
    }

    /// <summary>
    /// 座標変換を担当。各マップオブジェクトの座標変換を担う。
    /// 現在の実装では、再利用性の低い形でUnity3D部分に依存しているが、
    /// 依存を外部化した方が最適なので今後変更を検討。
    /// </summary>
    public class CoordinateTransformer
    {
        Matrix2x2 transform;
        Matrix2x2 inverse;

        public CoordinateTransformer(float longitudeX, float longitudeY, float latitudeX, float latitudeY)
        {
            // スタティックに入力することを考えて、baseとlatitudeは入れ替えてセットする
            this.transform.m00 = longitudeX;
            this.transform.m10 = longitudeY;
            this.transform.m01 = latitudeX;
            this.transform.m11 = latitudeY;

            // Example: longitude (2, 1) and latitude (-2, 1) give det 4, and Convert(1, 0) is (2,
            // 1). ConvertBack(2, 1) computes 0.25*2 + 0.5*1 = 1 and -0.25*2 + 0.5*1 = 0, giving
            // tile (1, 0).
            this.inverse = this.transform.Invert();
        }

        public Vector2 Convert(float x, float y)
        {
            var xOut = this.transform.m00 * x + this.transform.m01 * y;
            var yOut = this.transform.m10 * x + this.transform.m11 * y;

            return new Vector2(xOut, yOut);
        }

        public Vector2 Convert(Point index)
        {
            return this.Convert(index.X, index.Y);
        }

        public Point ConvertBack(float x, float y)
        {
            var x2 = this.inverse.m00 * x + this.inverse.m01 * y;
            var y2 = this.inverse.m10 * x + this.inverse.m11 * y;

            var xOut = (int)Mathf.RoundToInt(x2);
            var yOut = (int)Mathf.RoundToInt(y2);

            return new Point(xOut, yOut);
        }

        public Point ConvertBack(Vector2 view)
        {
            return this.ConvertBack(view.x, view.y);
        }
    }
}
