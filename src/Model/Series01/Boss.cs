/*
 * The first boss, which plays its nine spell cards in the order listed.
 */
namespace ThreeMinutesShooting.Model.Series01
{
    public class Boss : Enemy
    {
        public Boss()
        {
            spellcards = new SpellCard[]{
                new SpellCards.FiveWay(this),
                new SpellCards.KatoriSenko(this),
                new SpellCards.Normal02(this),
                new SpellCards.Moe2Kyun(this),
                new SpellCards.CatScratchClub(this),
                new SpellCards.Taikyu(this),
                new SpellCards.YukariNormal01(this),
                new SpellCards.Laser(this),
                new SpellCards.Ohanami(this)
            };
            // Assigned through the Spellcard property, so the first card's frame count is loaded
            // and its name is shown.
            this.Spellcard = spellcards[spellcard_index];
        }
    }
}
