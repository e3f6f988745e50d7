/*
 * Nests a private enum of two bullet kinds inside the partial Moe2Kyun spell card, so only that
 * class can name them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Effect;
using ThreeMinutesShooting.Sprite.Series01;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public partial class Moe2Kyun : SpellCard
    {
        private enum BulletType
        {
            maru_normal,
            heart_normal,
        }
    }
}
