using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MySemanticSearch.ViewModel;
using MySemanticSearch.TagCloud;
using MySemanticSearch.View;
using System.Windows.Ink;
using MySemanticSearch.Web.Model;
using Kit3D.Windows.Media.Media3D;

namespace MySemanticSearch
{
    public partial class MainPage : UserControl , IView
    {
        #region Constants
        /// <summary>
        /// This is the number of frames over which the idle spin decays. Each frame multiplies the
        /// angle by counter/100, with the counter running down from 100.
        /// </summary>
        private const double SlowDownValue = 100.0; // Amount of times until tag cloud rotation will turn normal
        /// <summary>
        /// This is the scale from mouse offset in pixels to rotation axis component. The negative
        /// sign makes the cloud turn opposite to the pointer's offset.
        /// </summary>
        private const double Speed = -5 / 2.0; // Speed adjustment
        #endregion

        #region Fields

        /// <summary>
        /// This holds the per-frame step applied to every block, not the cloud's absolute
        /// orientation.
        /// </summary>
        private RotateTransform3D rotateTransform;
        /// <summary>
        /// True while the mouse is over the canvas. This suspends the idle slowdown.
        /// </summary>
        private bool runRotation;
        private double slowDownCounter;
        /// <summary>
        /// This is replaced by every FillKeyPhrases call, so RotateBlocks only moves blocks that
        /// are currently on the canvas.
        /// </summary>
        private List<KeyPhraseCloud> keyPhraseBlocks;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize application
        /// </summary>
        public MainPage()
        {
            this.InitializeComponent();

            var vm = new MainPageViewModel(this);
            
            // set the viewmodel for binding
            this.DataContext = vm;

            // setup keyphrase cloud functionality
            this.Loaded += KeyPhraseCloudLoaded;
            // setup main view functionality
            this.Loaded += vm.MainViewLoaded;

            // Search button
            SearchTreeView.KeyDown += UpdateSearchBindings;
            // This must stay after UpdateSearchBindings. Handlers run in subscription order, so
            // the typed text reaches the view model before the search starts.
            SearchTreeView.KeyDown += vm.SearchButtonShortCutPressed;

            // Selection changes in the documents grid
            DocumentsDataGrid.SelectionChanged += (sender, e) => vm.OnSelectionChanged(DocumentsDataGrid.SelectedItems);
            RelatedDocumentGrid.GotFocus += vm.RelatedDocumentGridGotFocus;
            RelatedDocumentGrid.LostFocus += vm.RelatedDocumentGridLostFocus;
        }

        public void UpdateDocumentListFocus(Document selectedItem)
        {
            if (selectedItem != null)
            {
                // The update is deferred to the dispatcher so the grid has generated rows for the
                // new items before selecting and scrolling. A null item is ignored.
                DocumentsDataGrid.Dispatcher.BeginInvoke(() =>
                    {
                        // Updating the layout helps the DataGrid associate an item with a row
                        this.UpdateLayout();
                        DocumentsDataGrid.SelectedItem = selectedItem;
                        DocumentsDataGrid.UpdateLayout();
                        DocumentsDataGrid.Focus();
                        // This scrolls using the first column, so the grid needs at least one
                        // column at this point.
                        DocumentsDataGrid.ScrollIntoView(selectedItem, this.DocumentsDataGrid.Columns.First());
                    });
            }
        }

        /// <summary>
        /// The blocks are rebuilt first and the rotation is then reset, so the new cloud starts
        /// with the idle diagonal spin and decays from full speed.
        /// </summary>
        public void RedrawTagCloud(ObservableCollection<KeyPhrase> tags)
        {
            // Fill the key phrase blocks according to the tags
            FillKeyPhrases(tags);

            // Set up tag cloud rotation
            SetupRotation();
        }
        #endregion
        #region Tag Cloud
        /// <summary>
        /// Rendering fires once per frame and drives all cloud motion. The cloud starts empty until
        /// the view model supplies tags.
        /// </summary>
        void KeyPhraseCloudLoaded(object sender, RoutedEventArgs e)
        {
            // Set up events
            CompositionTarget.Rendering += CompositionTargetRendering;
            CanvasTagCloud.MouseEnter += CanvasTagCloudMouseEnter;
            CanvasTagCloud.MouseLeave += CanvasTagCloudMouseLeave;

            // Key phrase cloud setup
            FillKeyPhrases(new ObservableCollection<KeyPhrase>());

            // Set up tag cloud rotation
            SetupRotation();
        }

        private void SetupCloudRotation(object sender, RoutedEventArgs e)
        {
            SetupRotation();
        }

        /// <summary>
        /// This resets to the idle spin around the (200, 200, 0) diagonal. The angle is sqrt(200² +
        /// 200²) / 170 ≈ 282.8 / 170 ≈ 1.66 per frame. Because the counter is restored to 100, the
        /// decay starts over.
        /// </summary>
        private void SetupRotation()
        {
            runRotation = false;
            slowDownCounter = SlowDownValue;
            rotateTransform = new RotateTransform3D()
            {
                Rotation = new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0)
            };

            // Create a diagonal rotation over all axes
            double angleRotation = Math.Sqrt(Math.Pow(200, 2) + Math.Pow(200, 2)) / 170;
            rotateTransform.Rotation =
                new AxisAngleRotation3D(new Vector3D(200, 200, 0), angleRotation);

        }

        /// <summary>
        /// Tags are placed on a sphere of radius Width / 3 around the canvas centre. An empty list
        /// draws nothing. The minimum score is seeded with 1, so it never exceeds 1 even when every
        /// score is larger.
        /// </summary>
        private void FillKeyPhrases(IList<KeyPhrase> tags)
        {
            // List with items to rotate
            keyPhraseBlocks = new List<KeyPhraseCloud>();

            // Key phrase sphere radius
            double radius = CanvasTagCloud.Width / 3.0;

            // Amount of tags
            var tagAmount = tags.Count();

            // Get the minimum score so we can identify the smallest tag
            var minValue = tags.Aggregate((float)1, (current, tag) => Math.Min(current, tag.Score));

            // Remove the previous key phrase blocks from the panel
            CanvasTagCloud.Children.Clear();

            // Render the key phrase blocks
            for (var i = 1; i <= tagAmount; i++)
            {
                // Evenly spaced locations
                var phi = Math.Acos(-1.0 + ((2.0 * i - 1.0) / tagAmount));
                // cos(phi) steps evenly from -1 + 1/n to 1 - 1/n in increments of 2/n, giving
                // equal-area bands. Theta winds the points into a spiral. For n = 4, z/radius is
                // -0.75, -0.25, 0.25 and 0.75.
                var theta = Math.Sqrt(tagAmount * Math.PI) * phi;

                // Location in 3D space
                double posX = radius * Math.Cos(theta) * Math.Sin(phi);
                double posY = radius * Math.Sin(theta) * Math.Sin(phi);
                double posZ = radius * Math.Cos(phi);

                // Create a new cloud block
                var keyPhraseCloud = new KeyPhraseCloud(posX, posY, posZ, tags[i - 1].Name,
                                                        tags[i - 1].Score, minValue);

                // Search this term clicked
                keyPhraseCloud.KeyPhraseButtonClickEvent += ((MainPageViewModel)this.DataContext).FilterDocumentsByTag;
                
                // Position it on the panel
                keyPhraseCloud.Redraw(CanvasTagCloud.Width / 2, CanvasTagCloud.Height / 2);

                // Add it to the display panel
                CanvasTagCloud.Children.Add(keyPhraseCloud.KeyPhraseButton);

                // Add to retrieve later
                keyPhraseBlocks.Add(keyPhraseCloud);
            }
        }

        /// <summary>
        /// Main rotation and calculation system for the tag cloud
        /// </summary>
        private void CompositionTargetRendering(object sender, EventArgs e)
        {
            // Slow down rotation when no mouse is around
            if (!runRotation && slowDownCounter > 0)
            {
                // While idle, the angle decays multiplicatively. From 1.66 it drops below the 0.05
                // cut-off after about 26 frames, at which point blocks stop being moved.
                var rotation = (AxisAngleRotation3D)rotateTransform.Rotation;
                rotation.Angle *= slowDownCounter / SlowDownValue;
                rotateTransform.Rotation = rotation;
                slowDownCounter--;
            }

            // Apply rotation if there is an angle, else skip to the next frame
            if (((AxisAngleRotation3D)rotateTransform.Rotation).Angle > 0.05)
            {
                // The step is applied again each frame, so a non-zero angle keeps the cloud
                // turning. The angle is never negative, because direction lives in the axis.
                RotateBlocks();
            }
        }

        /// <summary>
        /// Rotate all key phrase blocks
        /// </summary>
        private void RotateBlocks()
        {
            // Rotate each key frase cloud
            foreach (var tag in keyPhraseBlocks)
            {
                // Let it transform
                tag.MiddlePoint = rotateTransform.Value.Transform(tag.MiddlePoint);

                // Update it's postion on the panel
                tag.Redraw(CanvasTagCloud.ActualWidth / 2, CanvasTagCloud.ActualHeight / 2);

            }
        }

        void CanvasTagCloudMouseEnter(object sender, MouseEventArgs e)
        {
            // Use mouse position for rotation
            CanvasTagCloud.MouseMove += CanvasTagCloudMouseMove;

            // Restoring the counter means the decay starts from full strength once the mouse
            // leaves.
            runRotation = true;
            slowDownCounter = SlowDownValue;
        }

        /// <summary>
        /// Rotate tags according to mouse positions
        /// </summary>
        void CanvasTagCloudMouseMove(object sender, MouseEventArgs e)
        {
            // The offset is measured from the canvas centre, so a pointer at the centre gives a
            // zero angle and the cloud stays still.
            var mousePos = e.GetPosition(CanvasTagCloud);

            // relative to centre
            var yawPos = mousePos.X - CanvasTagCloud.ActualWidth / 2;
            yawPos *= Speed;

            var pitchPos = mousePos.Y - CanvasTagCloud.ActualHeight / 2;
            pitchPos *= Speed;

            // create a very subtle diagonal rotation over all axes
            var angleRotation = Math.Sqrt(Math.Pow(yawPos, 2) + Math.Pow(pitchPos, 2)) / 170;
            // The axis is (pitch, yaw, 0), so horizontal movement turns the cloud about the Y
            // axis. For example, 100 px right of centre gives yaw -250, an axis of (0, -250, 0)
            // and an angle of 250 / 170 ≈ 1.47.
            rotateTransform.Rotation =
                new AxisAngleRotation3D(new Vector3D(pitchPos, yawPos, 0), angleRotation);
        }

        /// <summary>
        /// When the mouse leaves the cloud
        /// </summary>
        void CanvasTagCloudMouseLeave(object sender, MouseEventArgs e)
        {
            // Removing the handler here balances the += in MouseEnter, so repeated enter and leave
            // pairs never stack MouseMove handlers.
            CanvasTagCloud.MouseMove -= CanvasTagCloudMouseMove;
            runRotation = false;
            slowDownCounter = SlowDownValue;
        }
        #endregion

        #region Binding
        /// <summary>
        /// Enter does not move focus, so the search text, the property value and the chosen
        /// property are pushed to the view model by hand before the search handler reads them.
        /// </summary>
        private void UpdateSearchBindings(object sender, KeyEventArgs e)
        {
            // only listen for enter key
            if (e.Key != Key.Enter) return;

            // Manually update source bindings
            var exp = SearchTextBox.GetBindingExpression(TextBox.TextProperty);
            if (exp != null)
            {
                exp.UpdateSource();
            }

            exp = txtBoxSearchDocumentProperty.GetBindingExpression(TextBox.TextProperty);
            if (exp != null)
            {
                exp.UpdateSource();
            }

            exp = cmbSearchDocumentProperty.GetBindingExpression(ComboBox.SelectedItemProperty);
            if (exp != null)
            {
                exp.UpdateSource();
            }
        }
        #endregion
    }
}
