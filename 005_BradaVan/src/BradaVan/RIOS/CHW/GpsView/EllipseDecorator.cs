using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>Draws an ellipse filled with Background behind its child (the connection/data lamps).</summary>
    public class EllipseDecorator : Decorator
    {
        public static readonly DependencyProperty BackgroundProperty =
            Panel.BackgroundProperty.AddOwner(typeof(EllipseDecorator), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawEllipse(Background, null, new Point(ActualWidth / 2, ActualHeight / 2), ActualWidth / 2, ActualHeight / 2);
        }
    }
}
