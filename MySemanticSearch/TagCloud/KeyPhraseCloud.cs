using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Kit3D.Windows.Media.Media3D;
using MySemanticSearch.Model;

namespace MySemanticSearch.TagCloud
{
    /// <summary>
    /// The visualization of a KeyPhrase.
    /// </summary>
    public class KeyPhraseCloud
    {
        private readonly float minScore;
        private readonly Brush blueBrush = new SolidColorBrush(Colors.Blue);
        private readonly Brush blackBrush = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Alpha is 0, so the background is fully transparent whatever the colour channels are.
        /// </summary>
        private readonly Brush transparentBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 240));

        private HyperlinkButton keyPhraseButton;
        private Point3D middlePoint;
        private float score;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyPhraseCloud"/> class.
        /// </summary>
        /// <param name="coordinateX">The coordinate X.</param>
        /// <param name="coordinateY">The coordinate Y.</param>
        /// <param name="coordinateZ">The coordinate Z.</param>
        /// <param name="text">The text.</param>
        /// <param name="score">The score.</param>
        /// <param name="minScore">The min score.</param>
        public KeyPhraseCloud(double coordinateX, double coordinateY, double coordinateZ, string text, float score, float minScore)
        {
            // Score must be set before the tooltip text is built from it below. Later Score
            // changes do not update the tooltip.
            Score = score;
            this.minScore = minScore;
            MiddlePoint = new Point3D(coordinateX, coordinateY, coordinateZ);

            var textBlock = new TextBlock { Text = text };
            HyperlinkButton button = new HyperlinkButton();

            button.Content = textBlock;
            button.Foreground = blackBrush;
            button.Background = transparentBrush;
            button.BorderThickness = new Thickness(0);
            // The button starts nearly invisible until Redraw sets its opacity from depth.
            button.Opacity = 0.1;
            button.IsTabStop = false;

            KeyPhraseButton = button;

            ToolTipService.SetToolTip(KeyPhraseButton, "Score: " + Score);

            KeyPhraseButton.MouseEnter += KeyPhraseButtonMouseEnter;
            KeyPhraseButton.MouseLeave += KeyPhraseButtonMouseLeave;
            KeyPhraseButton.Click += InvokeKeyPhraseButtonClickEvent;
        }

        /// <summary>
        /// keyPhrase Button Click Event.
        /// </summary>
        public event RoutedEventHandler KeyPhraseButtonClickEvent;

        /// <summary>
        /// Gets or sets the key phrase button.
        /// </summary>
        /// <value>The key phrase button.</value>
        public HyperlinkButton KeyPhraseButton
        {
            get
            {
                return keyPhraseButton;
            }

            set
            {
                keyPhraseButton = value;
            }
        }

        /// <summary>
        /// Gets or sets the middle point.
        /// </summary>
        /// <value>The middle point.</value>
        public Point3D MiddlePoint
        {
            get
            {
                return middlePoint;
            }

            set
            {
                middlePoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        public float Score
        {
            get
            {
                return score;
            }

            set
            {
                score = value;
            }
        }

        /// <summary>
        /// Redraws the specified offset X.
        /// </summary>
        /// <param name="offsetX">The offset X.</param>
        /// <param name="offsetY">The offset Y.</param>
        public void Redraw(double offsetX, double offsetY)
        {
            // Depth is shifted by 200, so Z = -200 gives size 0. For example, Z = 0 with Score -
            // minScore = 0.5 gives 4 * 2 * 2.5 = 20.
            var zTmp = MiddlePoint.Z + 200;
            KeyPhraseButton.FontSize = 4 * (zTmp / 100) * (1 + (Score - minScore) * 3);

            // Z + 200 is clamped to 0..255 and then scaled to 0..1. Z = -72 gives 128/255, about
            // 0.5, and Z of 55 or more is fully opaque.
            var opacity = MiddlePoint.Z + 200;
            if (opacity > 255)
            {
                opacity = 255;
            }

            if (opacity < 0)
            {
                opacity = 0;
            }

            KeyPhraseButton.Opacity = opacity / 255;

            // ActualWidth and ActualHeight come from the last layout pass, so centring is exact
            // only once the button has been measured. Y is negated because canvas Y grows
            // downward.
            Canvas.SetLeft(KeyPhraseButton, MiddlePoint.X + offsetX - (KeyPhraseButton.ActualWidth / 2));
            Canvas.SetTop(KeyPhraseButton, -MiddlePoint.Y + offsetY - (KeyPhraseButton.ActualHeight / 2));
            // Higher Z draws above lower Z. Convert.ToInt32 rounds to the nearest integer, with
            // ties going to the even value.
            Canvas.SetZIndex(KeyPhraseButton, Convert.ToInt32(MiddlePoint.Z));
        }

        private void InvokeKeyPhraseButtonClickEvent(object sender, RoutedEventArgs e)
        {
            // Returns early when there are no subscribers.
            if (KeyPhraseButtonClickEvent == null || e == null)
            {
                return;
            }

            // Relies on the constructor having put a TextBlock in Content. Any other content type
            // makes this cast throw.
            string tag = ((TextBlock)KeyPhraseButton.Content).Text;
            SelectedTagEventArgs selectedTagEventArgs = new SelectedTagEventArgs(tag);
            // The sender is this cloud object, not the button.
            KeyPhraseButtonClickEvent(this, selectedTagEventArgs);
        }

        private void KeyPhraseButtonMouseLeave(object sender, MouseEventArgs e)
        {
            ((HyperlinkButton)sender).Foreground = blackBrush;
        }

        /// <summary>
        /// Hover turns the text blue and MouseLeave restores black. Both handlers cast sender, so
        /// they only work when attached to a HyperlinkButton.
        /// </summary>
        private void KeyPhraseButtonMouseEnter(object sender, MouseEventArgs e)
        {
            ((HyperlinkButton)sender).Foreground = blueBrush;
        }
    }
}
