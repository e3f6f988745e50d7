/*
 * Holds a single bullet kind, one of four enum values, which its own comment says decides the
 * bullet's shape.
 */
using System.Windows;

using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;



using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Model.Series01;
using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;


namespace ThreeMinutesShooting.Data {
    public class BulletType {
        public enum Kind { NORMAL, EX01, EX02, EX03 }
        public Kind kind;                        //バレットの形を決める値
    }

}
