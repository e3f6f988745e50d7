/*
 * Draws a Model.Player and keeps it in step with the model. The constructor links view and model
 * and subscribes to Moved. Each Moved call fades the collision ellipse, advances a four-image
 * animation and moves the control. Canvas.Left and Top stay at zero, so all placement goes through
 * the TranslateTransform, offset by half the control's size so that the model position is the
 * centre.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ThreeMinutesShooting.Sprite
{
    public partial class Player : UserControl
    {
        private Model.Player model;

        /// <summary>
        /// Percent opacity from 0 to 100: each move adds 5 while Shift is held and takes 5
        /// otherwise, so the ellipse needs 20 moves to fade fully in or out.
        /// </summary>
        private int collisionOpacity;

        private List<Image> imagelist;

        /// <summary>
        /// 表示する画像のインデックス
        /// </summary>
        private  int animation;

        private int substatus;

        // 移動、回転、拡大縮小、スキュー変換をグループ化する TransformGroup。
        TransformGroup tg = new TransformGroup();

        // 移動変換を制御する TranslateTransform。
        TranslateTransform tt = new TranslateTransform();

        private double drawPosY = -1;

        private double drawPosX = -1;

        public Player(Model.Player _model)
        {
            InitializeComponent();

            this.model = _model;
            _model.Moved += _model_moved;
            _model.uielement = this;

            imagelist = new List<Image>()
            {
                Image01,Image02,Image03,Image04
            };

            SetAnimation();
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;

            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            tg.Children.Add(tt);
            this.RenderTransform = tg;

            SetProperty();
        }

        private void SetProperty()
        {
            CollisionEllipse.Opacity = collisionOpacity / 100.0;
            // 移動の変換の量を決定します。
            tt.X = model.position.X + drawPosX;
            tt.Y = model.position.Y + drawPosY;
        }

        private void SetAnimation()
        {
            for (int i = 0; i < imagelist.Count; i++)
            {
                if (i == animation)
                {
                    imagelist[i].Visibility = Visibility.Visible;
                }
                else
                {
                    imagelist[i].Visibility = Visibility.Collapsed;
                }
            }

            // The frame changes after the visibility pass, so the new image shows on the next
            // call. Because _model_moved increments substatus after this runs, the first change
            // comes on the 12th move and each later one every 11 moves.
            if (substatus > 10)
            {
                substatus = 0;
                animation = (animation + 1) % imagelist.Count;
            }
        }

        void _model_moved(object sender, System.EventArgs args)
        {
            if (((Model.Player)sender).IsWithShift)
            {
                collisionOpacity += 5;
                if (collisionOpacity > 100) collisionOpacity = 100;
            }
            else
            {
                collisionOpacity -= 5;
                if (collisionOpacity < 0) collisionOpacity = 0;
            }
            SetAnimation();

            SetProperty();

            substatus++;
        }
    }
}
