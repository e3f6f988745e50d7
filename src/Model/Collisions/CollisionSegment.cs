/*
 * Describes a segment-shaped hit area centered on its owner's position, with angle in radians and
 * length as the full span. GetEdgePoints converts these values into the segment's two end points.
 */
using System;
using System.Windows;

namespace ThreeMinutesShooting.Model.Collisions
{
    /// <summary>
    /// 線分の当たり判定
    /// </summary>
    public class CollisionSegment : Collision
    {
        public double length;
        public double width;
        public double angle;

        public CollisionSegment(Object owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 当たり判定が区画している２ｄ座標上の線分を求める。
        /// </summary>
        /// <param name="a">出力される線分の前方の端の座標</param>
        /// <param name="b">出力される線分の後方の端の座標</param>
        public void GetEdgePoints(out Point a, out Point b)
        {
            a = new Point();
            b = new Point();

            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            // Half the length is laid off each way from the owner's position. For example, an
            // owner at (100, 50) with length 10 and angle 0 gives a = (105, 50) and b = (95, 50),
            // with a on the side the angle points to.
            double length_half = length / 2;
            a.X = Owner.position.X + cos * length_half;
            a.Y = Owner.position.Y + sin * length_half;
            b.X = Owner.position.X - cos * length_half;
            b.Y = Owner.position.Y - sin * length_half;
        }
    }
}
