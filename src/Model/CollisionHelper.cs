/*
 * Tests pairs of collision shapes for overlap. IsHit rejects null shapes and shapes whose
 * IsToCheck is false, and then picks a test by the runtime types of the two shapes. The supported
 * pairs are circle–circle, rect–rect and circle–segment in either order. It then walks each
 * shape's next chain, so a compound shape hits if any of its linked pieces hits. Circle and
 * rectangle positions are offsets that are added to their Owner's position before the test.
 */
using System.Windows;

using System.Linq.Expressions;

namespace ThreeMinutesShooting.Model.Collisions {
    public class CollisionHelper {

        public static bool IsHit(Collision a, Collision b){

            // Any other type pairing, such as a rect with a circle, leaves this false, and only
            // the linked shapes can still produce a hit.
            bool result = false;
            if (a == null || b == null) {
                return false;
            }
            
            //チェックいらずのときははじく
            if (a.IsToCheck == false || b.IsToCheck == false) {
                return false;
            }

            if (a is CollisionCircle && b is CollisionCircle) {
                result = IsHitCircles((CollisionCircle)a, (CollisionCircle)b);
            } else if (a is CollisionRect && b is CollisionRect) {
                result = IsHitRect((CollisionRect)a, (CollisionRect)b);
            } else if (a is CollisionCircle && b is CollisionSegment) {
                result = IsHitSegmentCircle(a as CollisionCircle, b as CollisionSegment);
            } else if (b is CollisionCircle && a is CollisionSegment) {
                result = IsHitSegmentCircle(b as CollisionCircle, a as CollisionSegment);
            }

            // Recursing on b.next covers the rest of b's chain, and recursing on a.next covers the
            // rest of a's chain. Together they try every pair in the two chains and stop at the
            // first hit.
            if (b.next != null && result==false) result = IsHit(a, b.next);
            if (result == false && a.next != null) result = IsHit(a.next, b);


            return result;
        }

        public static bool IsHitCircles(CollisionCircle a, CollisionCircle b) {
            double sum = a.radius + b.radius;
            double difx = a.position.X + a.Owner.position.X - (b.position.X + b.Owner.position.X);
            double dify = a.position.Y + a.Owner.position.Y - (b.position.Y + b.Owner.position.Y);

            // This quick rejection only catches cases where a lies further right or further down
            // than the radius sum. Other cases are settled by the squared-distance test. With
            // radii 3 and 4 (sum 7) and differences of 5 and 5, 50 > 49 gives false.
            if (difx > sum || dify > sum) return false;
            if (difx*difx + dify*dify <= sum*sum) return true;

            return false;
        }
        public static bool IsHitRect(CollisionRect a, CollisionRect b) {
            //どの敵もこれに当てはまるとした判定
            double a_posX = a.Owner.position.X + a.position.X;
            double b_posX = b.Owner.position.X + b.position.X;

            double a_posY = a.Owner.position.Y + a.position.Y;
            double b_posY = b.Owner.position.Y + b.position.Y;

            // indexX and indexY give the top-left corner relative to the position, so each box
            // spans from pos+index to pos+index+size.
            double a_RectX1 = a_posX+a.indexX;
            double b_RectX1 = b_posX+b.indexX;

            double a_RectY1 = a_posY+a.indexY;
            double b_RectY1 = b_posY+b.indexY;

            double a_RectX2 = a_posX + a.indexX+a.width;
            double b_RectX2 = b_posX + b.indexX+b.width;

            double a_RectY2 = a_posY + a.indexY+a.height;
            double b_RectY2 = b_posY + b.indexY+b.height;

            // The strict comparisons mean boxes that only share an edge do not count as a hit.
            if (a_RectX1 < b_RectX2 && a_RectX2 > b_RectX1
                && a_RectY1 < b_RectY2 && a_RectY2 > b_RectY1)
                 return true;

            return false;
        }

        /// <summary>
        /// Projects the circle center onto the segment and clamps the parameter to the range 0 to 1
        /// to find the nearest point. It reports a hit when that point is within radius +
        /// seg.width. For a segment from (0,0) to (10,0) and a circle at (5,3): dot is -50, rateD
        /// is 0.5, the nearest point is (5,0) and the distance is 3.
        /// </summary>
        public static bool IsHitSegmentCircle(CollisionCircle cir, CollisionSegment seg) {
            double cirX = cir.Owner.position.X + cir.position.X;
            double cirY = cir.Owner.position.Y + cir.position.Y;

            double distance;

            Point s;
            Point e;
            seg.GetEdgePoints(out s, out e);
            double segX = e.X - s.X;
            double segY = e.Y - s.Y;

            double vX = s.X - cirX;
            double vY = s.Y - cirY;

            double segLenSq = segX * segX + segY * segY;
            // A zero-length segment is treated as a single point, which also avoids dividing by
            // zero below.
            if (segLenSq == 0) {                         //線分の長さは０
                distance = System.Math.Sqrt(vX * vX + vY * vY);
            } else {
                double dot = segX * vX + segY * vY;
                double rateD = -dot / segLenSq;
                if (rateD < 0.0) {
                    rateD = 0.0;
                }
                if (rateD > 1.0) {
                    rateD = 1.0;
                }

                double dX = rateD * segX + s.X;
                double dY = rateD * segY + s.Y;

                distance = System.Math.Sqrt((dX - cirX) * (dX - cirX) + (dY - cirY) * (dY - cirY));
            }
            if (distance <= cir.radius + seg.width) {
                return true;
            }
            return false;
        }
    }
}
