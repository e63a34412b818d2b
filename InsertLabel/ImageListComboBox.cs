/*
 * A combo box that paints its own items, with each item's text following the image at the same
 * position in Images. The constructor sets owner-draw mode, which sends all painting through
 * OnDrawItem, so images line up with items only when both are added in the same order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InsertLabel
{
    public class ImageListComboBox : ComboBox
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        ///  <summary>
        /// イメージ一覧
        /// </summary>
        public ImageList Images{
            get { return images; }
            set { images = value; }
        }
        private ImageList images = new ImageList();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageListComboBox() {
            InitializeComponent();
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// 表示処理
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnDrawItem(DrawItemEventArgs e) {
            e.DrawBackground();
            e.DrawFocusRectangle();
            Rectangle bounds = e.Bounds;
            // An index of -1 means there is no item to paint, so only the background and the focus
            // rectangle appear.
            if (e.Index >= 0) {
                string text = this.Items[e.Index] as string;
                SolidBrush brush = new SolidBrush(e.ForeColor);

                try {
                    if (images.Images.Count != 0) {
                        images.Draw(e.Graphics, bounds.Left, bounds.Top, e.Index);
                        // The text starts after this item's own image, e.g. a 16-pixel-wide image
                        // puts it at Left + 16.
                        e.Graphics.DrawString(text, e.Font, brush, bounds.Left + images.Images[e.Index].Width, bounds.Top);
                    } else {
                        e.Graphics.DrawString(text, e.Font, brush, bounds.Left, bounds.Top);
                    }
                } catch (System.Exception) {
                    e.Graphics.DrawString(text, e.Font, brush, bounds.Left, bounds.Top);
                } finally {
                    brush.Dispose();
                }
            }
            base.OnDrawItem(e);
        }

    }
}
