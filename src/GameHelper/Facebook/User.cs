/*
 * Keeps one static user id string that is shared across the whole program.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.Windows.Browser;


namespace GameHelper.Facebook {
    public class User {
        //ユーザー情報
        public static string userid;

    }
}
