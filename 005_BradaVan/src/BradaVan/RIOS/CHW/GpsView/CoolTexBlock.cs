/*
 * Declares a TextBlock subclass with no members of its own, so it behaves as a plain TextBlock.
 */
using System.Windows.Controls;

namespace BradaVan.RIOS.CHW.GpsView
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using MediaColor = System.Windows.Media.Color;
    using DrawingColor = System.Drawing.Color;
    using sd = System.Drawing;

    class CoolTexBlock : TextBlock
    {
    }

}
