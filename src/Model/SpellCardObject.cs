/*
 * Spell-card game object whose per-frame Update does nothing.
 */
namespace ThreeMinutesShooting.Model
{
    using System;
    using System.Windows;

    public class SpellCardObject : Object
    {
        public override void Update()
        {
        }
    }
}
