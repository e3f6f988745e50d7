/*
 * Runs a boss as an ordered series of spell cards, each with its own life and frame timer. Running
 * the life or the timer down to zero advances to the next card. On each advance, every live enemy
 * bullet becomes a point item, and a bonus may be paid out. Subclasses fill spellcards and assign
 * Spellcard before Update is first called. When the list runs out, isEnd is set and Update stops
 * driving cards.
 */
using System;

namespace ThreeMinutesShooting.Model
{
    public class Enemy
    {
        private int life;
        private int time;//ゲームフレームでスペカ時間　１秒＝６０
        /// <summary>
        /// Set once the last spell card has finished. Update then does nothing.
        /// </summary>
        public bool isEnd;
        private int lifeMax;
        private SpellCard spellcard;
        /// <summary>
        /// Index of the current card in spellcards. It is raised before the range check, so it can
        /// end one past the last card.
        /// </summary>
        protected int spellcard_index;
        protected SpellCard[] spellcards;

        public int Time
        {
            get { return time; }
            // Any value at or below zero is clamped to 0 and advances the card. Assigning 0 again
            // advances again.
            set {
                time = value;
                if (time < 0) { time = 0; }
                if (time == 0)
                {
                    this.BeToNextSpellCard();
                }
            }
        }

        public int Life
        {
            get { return life; }
            // The same clamp and advance rule as Time. For example, life 3 minus 5 gives 0 and
            // moves to the next card.
            set { 
                life = value;
                if (life < 0) { life = 0; }
                if (life == 0)
                {
                    this.BeToNextSpellCard();
                }
            }
        }

        public int LifeMax
        {
            get { return lifeMax; }
            // Writes the life field directly and not through the Life setter, so refilling life
            // never triggers a card change.
            set { lifeMax = value; this.life = value; }
        }

        protected SpellCard Spellcard
        {
            get { return spellcard; }
            set 
            { 
                // Writes the time field directly, bypassing the Time setter. Loading a card
                // therefore never advances straight past it, even when its count is 0.
                spellcard = value;
                if (value == null)
                {
                    time = 0;
                }
                else
                {
                    time = spellcard.count;
                    // A non-null card starts the name animation and shows the card's name on the
                    // game screen.
                    GameScreen.Instance.StoryboardSpellCardName.Begin();
                    GameScreen.Instance.SpellCardName.Text = spellcard.Name;
                }
            }
        }

        /// <summary>
        /// Turns every enemy bullet into a point item with an appearance effect. Each bullet is
        /// queued for removal, so the bullet list being enumerated is not modified.
        /// </summary>
        public void ChangeBulletToPointItem()
        {
            foreach (Model.EnemyBullet hitbullet in Model.ObjData.Instance._enemybulletArray)
            {
                var item = new Model.PointItem();
                item.position = hitbullet.position;
                var itemSprite = new Sprite.PointItem(item);
                var dx = Model.ObjData.Instance._player.position.X - item.position.X;
                var dy = Model.ObjData.Instance._player.position.Y - item.position.Y;
                // Squared distance to the player, compared with squared radii so no square root is
                // needed. The limits are 50, 80, 100, 150, 200 and 300 px. For example, a bullet
                // 60 px away gives 3600, which is Yellow.
                var l = dx * dx + dy * dy;
                if (l < 2500)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Red;
                }
                else if (l < 6400)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Yellow;
                }
                else if (l < 10000)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.YellowGreen;
                }
                else if (l < 22500)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Green;
                }
                else if (l < 40000)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Cyan;
                }
                else if (l < 90000)
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Magenta;
                }
                else
                {
                    itemSprite.Color = Sprite.PointItem.ItemColor.Purple;
                }

                GameScreen.Instance.AddItem(itemSprite);
                Model.ObjData.Instance._itemArray.Add(item);

                // Effect追加
                var effect = new Effect(Effect.Type.PointItemAppearance);
                effect.position = hitbullet.position;
                var effectSprite = new Sprite.Effect.PointItemAppearance(effect);
                GameScreen.Instance.AddEffect(effectSprite);
                Model.ObjData.Instance._effectArray.Add(effect);

                Model.ObjData.Instance._enemybulletArray2remove.Add(hitbullet);

            }
        }

        /// <summary>
        /// Ends the current card and loads the next. Bullets are cleared first, then the bonus is
        /// paid, then the index is checked.
        /// </summary>
        private void BeToNextSpellCard()
        {
            ChangeBulletToPointItem();

            spellcard_index++;
            if (this.spellcard != null)
            {
                this.spellcard.IsEnd = true;
                // ボーナス
                if (spellcard.haveGyuin)
                {
                    // The bonus is paid only on cards with haveGyuin, and only when life reached
                    // zero or the card is durable. A non-durable card that ends by timeout pays
                    // nothing.
                    if (this.life <= 0 || spellcard.IsDurable)
                    {
                        var bonus = this.spellcard.GetBonus();
                        var effect = new Effect(Effect.Type.YouGotABonus);
                        effect.position.Y = 150;
                        // The bonus message appears horizontally centred, 150 px from the top of
                        // the stage.
                        effect.position.X = GameScreen.Instance.Stage.Width / 2;
                        var effectSprite = new Sprite.Effect.YouGotABonus(effect);
                        // Formats the bonus with thousands separators that do not depend on the
                        // user's culture, for example 1,234,567.
                        effectSprite.TextBonusPoint.Text = string.Format("{0}", bonus.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
                        GameScreen.Instance.AddEffect(effectSprite);
                        Model.ObjData.Instance._effectArray.Add(effect);
                        GameScreen.Instance.AddScore(bonus);
                    }
                }
            }
            // Past the last card, the enemy is marked finished and no further card is loaded.
            if (spellcards.Length <= spellcard_index)
            {
                isEnd = true;
                return;
            }
            this.Spellcard = this.spellcards[spellcard_index];
        }

        public Enemy()
        {
            this.spellcard_index = 0;
        }

        /// <summary>
        /// Steps the current card once per frame. A card that ends itself through IsEnd advances
        /// the same way as one that runs out of life or time.
        /// </summary>
        public void Update()
        {
            if (!isEnd)
            {
                spellcard.Update();
                if (spellcard.IsEnd)
                {
                    BeToNextSpellCard();
                }
            }
        }
    }
}
