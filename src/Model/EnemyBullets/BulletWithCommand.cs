/*
 * Moves an enemy bullet through an ordered list of UpdateStrategy steps. Each frame it runs the
 * step at index and moves on to the next step once that step returns true. The bullet is removed
 * when no step is left. It is queued for removal once it is more than 30 units outside the stage.
 * Finally it raises Moved so the attached sprite can redraw.
 */
using System.Collections.Generic;
using System.Windows;
using GameHelper;
using System.Linq;
using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;
using ThreeMinutesShooting.Data;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;

namespace ThreeMinutesShooting.Model.EnemyBullets {

    public class BulletWithCommand : EnemyBulletNormal {
        public List<UpdateStrategy> movingdatalist = new List<UpdateStrategy>();
        public int substatus = 0;

        public delegate bool BulletUpdate();

        double acceleration = 0;

        public int index;

        public BulletWithCommand() {
            
        }

        public bool UpdateStop() {
            return true;
            
        }

        public override void Update() {

            // An empty list, a null entry or an index past the end removes the bullet at once, and
            // Moved is not raised that frame.
            if (movingdatalist == null || movingdatalist.Count <= index || movingdatalist[index] == null) {
                Remove();
                return;
            }
            bool flag = movingdatalist[index].Update(this);
            // A finished step does not run again, and the next step first runs on the following
            // frame.
            if (flag) ++index;

            #region バレットはしまいは画面外を通過したら消す
            // Each axis is checked separately, so a bullet outside on both axes is added to the
            // removal list twice.
            if (position.X < -30.0 || position.X > GameScreen.Instance.Stage.Width + 30.0) ObjData.Instance._enemybulletArray2remove.Add(this);
            if (position.Y < -30.0|| position.Y > GameScreen.Instance.Stage.Height + 30.0) ObjData.Instance._enemybulletArray2remove.Add(this);
            #endregion

            OnMoved(this);
        }

    }
}
