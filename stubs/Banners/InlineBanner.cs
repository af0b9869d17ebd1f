// Stand-in for Banners' InlineBanner: a banner shown inside the setup window; the element is built on first use.
using System;
using System.Windows;

namespace taldario.Banners
{
    public class InlineBanner : IBanner
    {
        public InlineBanner(Lazy<UIElement> uiElement)
        {
            UiElement = uiElement;
        }

        public Lazy<UIElement> UiElement { get; }
    }
}
