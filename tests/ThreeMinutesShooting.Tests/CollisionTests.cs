/*
 * Xunit tests that pin CollisionHelper.IsHit to worked numbers: circles, squares centred on their
 * owner, a segment, chained shapes, an unchecked shape and null. Each helper makes a bare
 * Model.Object as owner and hangs the shape on it, so a shape's place comes only from its owner's
 * position.
 */
using ThreeMinutesShooting.Model.Collisions;
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    // The collision rules that grazing, hits, shots and items rest on.
    public class CollisionTests
    {
        private static CollisionCircle Circle(double x, double y, double radius)
        {
            var owner = new Model.Object();
            // position is a field, so its X and Y can be set in place; a property returning the
            // Point struct would reject this assignment.
            owner.position.X = x;
            owner.position.Y = y;
            return new CollisionCircle(owner) { radius = radius };
        }

        private static CollisionRect Rect(double x, double y, double size)
        {
            var owner = new Model.Object();
            owner.position.X = x;
            owner.position.Y = y;
            // indexX and indexY at minus half the size centre the square on its owner: Rect(0, 0,
            // 10) spans -5 to 5 on both axes.
            return new CollisionRect(owner) { width = size, height = size, indexX = -size / 2, indexY = -size / 2 };
        }

        [Fact]
        public void CirclesHitUpToTheSumOfTheirRadiiOnEitherSide()
        {
            // The centres are 5 apart, exactly 2 + 3, and that still counts as a hit; (3.1, 4) is
            // about 5.06 away and (-5.1, 0) is 5.1 away, so both miss.
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 2), Circle(3, 4, 3)));
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 2), Circle(-3, -4, 3)));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 2), Circle(3.1, 4, 3)));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 2), Circle(-5.1, 0, 3)));
        }

        [Fact]
        public void RectanglesHitOnlyWhenTheyOverlap()
        {
            // This square spans 4.9 to 14.9 in x and -14.9 to -4.9 in y, overlapping the first by
            // a 0.1 corner.
            Assert.True(CollisionHelper.IsHit(Rect(0, 0, 10), Rect(9.9, -9.9, 10)));
            // This one spans 5 to 15 and only touches the first at x 5, which is not a hit.
            Assert.False(CollisionHelper.IsHit(Rect(0, 0, 10), Rect(10, 0, 10)));
            // A square against a circle is expected to give false, even when both share a centre.
            Assert.False(CollisionHelper.IsHit(Rect(0, 0, 10), Circle(0, 0, 10)));
        }

        [Fact]
        public void ASegmentHitsACircleWithinItsWidthAlongItsLengthAndPastItsEnds()
        {
            var owner = new Model.Object();
            owner.position.X = 50;
            var segment = new CollisionSegment(owner) { length = 100, width = 10, angle = 0 };

            // y 12 is the width 10 plus the radius 2 off the axis, so it is the last distance that
            // hits; 12.1 misses.
            Assert.True(CollisionHelper.IsHit(Circle(50, 12, 2), segment));
            Assert.True(CollisionHelper.IsHit(segment, Circle(50, -12, 2)));
            Assert.False(CollisionHelper.IsHit(Circle(50, 12.1, 2), segment));
            // x 112 hits and 112.1 misses, so the asserts put the segment's end at x 100, half the
            // length past the owner's 50, with the same 12 of reach beyond the end.
            Assert.True(CollisionHelper.IsHit(Circle(112, 0, 2), segment));
            Assert.False(CollisionHelper.IsHit(Circle(112.1, 0, 2), segment));
        }

        [Fact]
        public void ChainedCollisionsCountAndUncheckedOnesNever()
        {
            var first = Circle(0, 0, 1);
            // A hit on the circle chained through next counts as a hit on first, whichever
            // argument first is.
            first.next = Circle(100, 0, 1);

            Assert.True(CollisionHelper.IsHit(first, Circle(100, 1, 1)));
            Assert.True(CollisionHelper.IsHit(Circle(100, 1, 1), first));
            var unchecked_ = Circle(0, 0, 5);
            unchecked_.IsToCheck = false;
            Assert.False(CollisionHelper.IsHit(unchecked_, Circle(0, 0, 5)));
            // A null shape is expected to give false, not to throw.
            Assert.False(CollisionHelper.IsHit(null, Circle(0, 0, 5)));
        }
    }
}
