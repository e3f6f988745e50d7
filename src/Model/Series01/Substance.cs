/*
 * Is an enemy object whose collision is a 60×80 rectangle centered on its position. The negative
 * half-size offsets place the top-left corner, so the box spans ±30 horizontally and ±40
 * vertically. Its update only calls the base update.
 */
using System.Windows;
using GameHelper;
using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;
using ThreeMinutesShooting.Data;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model.Series01 {
    public class Substance : EnemyObject {
        public Substance() {
            var x=new CollisionRect(this);
            collision = x;
            x.width = 60.0;
            x.height = 80.0;
            x.indexX = -x.width / 2.0;        //x.index は左上の位置
            x.indexY = -x.height / 2.0;       //x.index は左上の位置
         }
        public override void Update() {
            base.Update();
        }
    }
    
}
