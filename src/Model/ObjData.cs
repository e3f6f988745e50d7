/*
 * Shared store of every live game object, grouped by kind. Each list has a matching to-remove
 * list, so code can queue removals while a live list is being iterated.
 */
using System.Collections.Generic;
using ThreeMinutesShooting.Model.EnemyBullets;

namespace ThreeMinutesShooting.Model
{
    public class ObjData
    {
        /// <summary>
        /// The single shared store. It is never assigned in this class, so it must be set before
        /// any object reads ObjData.Instance.
        /// </summary>
        public static ObjData Instance;

        public Player _player;
        public Enemy _enemy;
        public List<EnemyObject> _substanceArray = new List<EnemyObject>();
        public List<EnemyObject> _enemyobjectArray = new List<EnemyObject>();
        public List<PlayerShot> _bulletArray = new List<PlayerShot>();
        public List<EnemyBullet> _enemybulletArray = new List<EnemyBullet>();
        public List<Effect> _effectArray = new List<Effect>();
        public List<Item> _itemArray = new List<Item>();

        /// <summary>
        /// Objects put here stay in their live list until the queue is processed. An object can be
        /// queued more than once, for example when two removal checks pass in the same frame.
        /// </summary>
        public List<EnemyObject> _substanceArray2remove = new List<EnemyObject>();
        public List<EnemyObject> _enemyobjectArray2remove = new List<EnemyObject>();
        public List<PlayerShot> _bulletArray2remove = new List<PlayerShot>();
        public List<EnemyBullet> _enemybulletArray2remove = new List<EnemyBullet>();
        public List<Effect> _effectArray2remove = new List<Effect>();
        public List<Item> _itemArray2remove = new List<Item>();
    }
}
