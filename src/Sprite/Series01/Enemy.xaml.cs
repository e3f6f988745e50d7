/*
 * Draws an EnemyObject with a bitmap cache and redraws it on each Moved event of the model. It
 * compares the new X with the previous one to decide the animation. With no horizontal change it
 * cycles four idle frames. With horizontal movement it shows the single ImageMove image.
 * SetProperty centers the control on the model and mirrors it according to the sign of vector.x.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Sprite.Series01 {
    public partial class Enemy : UserControl {
        private EnemyObject model;
        private List<Image> imagelist;
        private int animation;
        private int substatus;
        private double posx;
        private double dposx;
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();
        ScaleTransform st = new ScaleTransform();
        /// <summary>
        /// The constructor replaces these with negative half sizes.
        /// </summary>
        private double drawPosY = -1.0;
        private double drawPosX = -1.0;

        public Enemy(EnemyObject _model) {
            InitializeComponent();
            BitmapCache cache = new BitmapCache();
            CacheMode = cache;
            model = _model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            imagelist = new List<Image>() { Image01, Image02, Image03, Image04 };
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;
            SetAnimation();
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            // Scale comes before translate, and CenterX at half the width flips the sprite about
            // its own center.
            tg.Children.Add(st);
            st.CenterX = -drawPosX;
            tg.Children.Add(tt);
            RenderTransform = tg;
            SetProperty();
        }

        void SetAnimation() {
            // dposx is 0 in the constructor, so the first frame shown is the idle frame at index
            // 0.
            if (dposx == 0.0) {
                for (int i = 0; i < imagelist.Count; i++) {
                    if (i == animation) {
                        imagelist[i].Visibility = Visibility.Visible;
                    } else {
                        imagelist[i].Visibility = Visibility.Collapsed;
                    }
                }
                // substatus is checked before the increment in _model_moved, so the idle frame
                // advances about every 11 Moved events. The newly chosen frame becomes visible on
                // the next call, because visibility was set before the advance.
                if (substatus > 10) {
                    substatus = 0;
                    animation = (animation + 1) % imagelist.Count;
                }
                ImageMove.Visibility = Visibility.Collapsed;
                return;
            }
            for (int i = 0; i < imagelist.Count; i++) {
                imagelist[i].Visibility = Visibility.Collapsed;
            }
            ImageMove.Visibility = Visibility.Visible;
        }

        void _model_moved(object sender, EventArgs args) {
            // posx starts at 0, so the first event measures the change from X = 0.
            dposx = model.position.X - posx;
            posx = model.position.X;
            SetAnimation();
            SetProperty();
            substatus++;
        }

        void SetProperty() {
            tt.X = model.position.X + drawPosX;
            tt.Y = model.position.Y + drawPosY;
            // A zero horizontal velocity keeps the last facing. Negative X shows the image
            // unmirrored, and positive X mirrors it.
            if (model.vector.x == 0.0) return;
            if (model.vector.x < 0.0) {
                st.ScaleX = 1.0;
            } else {
                st.ScaleX = -1.0;
            }
        }
    }
}
