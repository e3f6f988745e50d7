/*
 * Tracks which keys are held on one element: the constructor hooks the element's KeyDown and
 * KeyUp, which add and remove the key in a set, and IsKeyPressed reads that set. A repeated
 * KeyDown for one key is stored once, so one KeyUp clears it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace GameHelper
{
    /// <summary>
    /// 押されているキーを覚えておく
    /// </summary>
    public class KeyHandler
    {
        private HashSet<Key> pressedKeys = new HashSet<Key>();

        public KeyHandler(FrameworkElement parent)
        {
            parent.KeyDown += new KeyEventHandler(parent_KeyDown);
            parent.KeyUp += new KeyEventHandler(parent_KeyUp);
        }

        public bool IsKeyPressed(Key key)
        {
            return pressedKeys.Contains(key);
        }

        private void parent_KeyDown(object sender, KeyEventArgs e)
        {
            pressedKeys.Add(e.Key);
        }

        private void parent_KeyUp(object sender, KeyEventArgs e)
        {
            pressedKeys.Remove(e.Key);
        }
    }
}
