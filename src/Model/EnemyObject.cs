/*
 * Is an Object with a collision shape. After the base update it raises Moved so its view
 * refreshes.
 */
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model {
    public class EnemyObject : Object{
        public Collision collision;
        
        public override void Update() {
            base.Update();
            OnMoved(this);
        }
    }
}
