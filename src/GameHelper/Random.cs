/*
 * Exposes one shared System.Random instance for the whole program to draw from.
 */
using System;
using System.Windows.Controls;
using System.Windows.Browser;

namespace GameHelper
{
    public class Random
    {
        public static System.Random Instance = new System.Random();
    }
}
