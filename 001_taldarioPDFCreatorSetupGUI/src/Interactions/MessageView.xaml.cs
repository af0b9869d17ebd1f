/*
 * Code-behind for the message dialog. It takes its view model as the data context and, once the
 * button area has loaded, gives keyboard focus to the left button.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

/// <summary>
///     Interaction logic for MessageView.xaml
/// </summary>
public partial class MessageView
{
    public MessageView(MessageViewModel messageViewModel)
    {
        DataContext = messageViewModel;
        InitializeComponent();
    }

    /// <summary>
    /// Depth-first search of the visual tree. It returns the first element whose Uid matches,
    /// checking each child before its descendants, or null when nothing matches.
    /// </summary>
    private UIElement FindUid(DependencyObject parent, string uid)
    {
        var count = VisualTreeHelper.GetChildrenCount(parent);

        if (count == 0)
            return null;

        for (var i = 0; i < count; i++)
            if (VisualTreeHelper.GetChild(parent, i) is UIElement element)
            {
                if (element.Uid == uid)
                    return element;

                element = FindUid(element, uid);
                if (element != null)
                    return element;
            }

        return null;
    }

    private void ButtonControl_OnLoaded(object sender, RoutedEventArgs e)
    {
        var leftButton = FindUid(ButtonControl.ControlContent, "LeftButton");

        FocusManager.SetFocusedElement(this, leftButton);
        Keyboard.Focus(leftButton);
    }
}
