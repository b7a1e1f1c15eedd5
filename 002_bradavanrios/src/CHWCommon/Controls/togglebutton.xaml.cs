/*
 * A WPF user control that acts as a pressable button showing a text value and can optionally turn
 * into an inline editor. The Text and ButtonBrush dependency properties feed the display element,
 * the edit box and the border's background. Pressing dims the button, raises MouseClick and, when
 * Editable is true, switches into edit mode. Losing focus or pressing Up, Down, Tab or Return
 * writes the edited text back to Text and raises DoneEditing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BradaVan.RIOS.CHWCommon.Controls
{
    /// <summary>
    /// Interaction logic for ToggleButton.xaml
    /// </summary>
    public partial class ToggleButton : UserControl
    {
        /// <summary>
        /// Defaults to an empty string, and every change, including one from a binding, runs
        /// TextChanged so both text elements show the new value.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ToggleButton),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(ToggleButton.TextChanged)));
        /// <summary>
        /// Registered with no default value, so ButtonBrush stays null until it is set.
        /// </summary>
        public static readonly DependencyProperty ButtonBrushProperty = DependencyProperty.Register("ButtonBrush", typeof(Brush), typeof(ToggleButton),
            new PropertyMetadata(new PropertyChangedCallback(ToggleButton.ButtonBrushChanged)));
        private bool m_mouseIsDown;
        private bool m_editMode;

        public event MouseButtonEventHandler MouseClick;
        public event EventHandler DoneEditing;

        public ToggleButton()
        {
            InitializeComponent();
            Loaded += ToggleButton_Loaded;
            m_mouseIsDown = false;
            Editable = false;
            EditMode = false;
        }

        private void OnTextChanged()
        {
            ShowText();
        }

        private void OnButtonBrushChanged()
        {
            // While the button is pressed, a new brush is not applied to the border.
            if (!m_mouseIsDown)
            {
                border.Background = ButtonBrush;
            }
        }

        void ToggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            ShowText();
        }

        public bool EditMode
        {
            get { return m_editMode; }
            // Exactly one of the display element and the edit box is visible at a time.
            set 
            { 
                m_editMode = value; 
                txt.Visibility = value?Visibility.Collapsed:Visibility.Visible;
                txtEdit.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public bool Editable { get; set; }
        private static void TextChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            (d as ToggleButton).OnTextChanged();
        }

        private static void ButtonBrushChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            (d as ToggleButton).OnButtonBrushChanged();
        }

        /// <summary>
        /// Text displayed on the button.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set 
            { 
                SetValue(TextProperty, value);
                ShowText();
            }
        }

        /// <summary>
        /// Background of button.
        /// </summary>
        public Brush ButtonBrush
        {
            get { return (Brush)GetValue(ButtonBrushProperty); }
            set { SetValue(ButtonBrushProperty, value); }
        }

        private void ShowText()
        {
            txt.Text = Text;
            txtEdit.Text = Text;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Presses during editing are ignored, so clicking inside the edit box neither raises
            // MouseClick nor restarts editing.
            if (EditMode)
                return;
            if (MouseClick != null)
                MouseClick(this, e);
            base.OnPreviewMouseDown(e);
            // Capturing the mouse on the border means the mouse-up still reaches this control if
            // the pointer leaves it, so opacity and the pressed flag are reset.
            Mouse.Capture(border);
            border.Opacity = .5;
            m_mouseIsDown = true;
            Focus();
            if (Editable)
            {
                EditMode = true;
                txtEdit.SelectAll();
                txtEdit.Focus();
            }
        }
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            Mouse.Capture(null);
            base.OnPreviewMouseUp(e);
            border.Opacity = 1;
            m_mouseIsDown = false;
        }

        private void txtEdit_LostFocus(object sender, RoutedEventArgs e)
        {
            FinishEditing();
        }

        private void FinishEditing()
        {
            EditMode = false;
            // SetCurrentValue changes the value without replacing an existing binding on Text with
            // a local value.
            this.SetCurrentValue(TextProperty, txtEdit.Text);
            if (DoneEditing != null)
                DoneEditing(this, EventArgs.Empty);
        }

        private void txtEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Only these four keys commit the edit; any other key goes on to the edit box.
            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Tab || e.Key == Key.Return)
            {
                FinishEditing();
            }
        }
    }
}
