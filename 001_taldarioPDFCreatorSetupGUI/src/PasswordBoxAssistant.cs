/*
 * Attached properties that let a PasswordBox's Password take part in data binding through
 * BoundPassword. Setting BindPassword to true subscribes HandlePasswordChanged to the box's
 * PasswordChanged event, which copies typed text into BoundPassword. A change of BoundPassword
 * from the binding source is written back into Password. The private UpdatingPassword flag marks
 * copies from the box to the property, so their echo does not rewrite Password while the user
 * types.
 */
using System.Windows;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI
{
    public static class PasswordBoxAssistant
    {
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxAssistant),
                new PropertyMetadata(string.Empty, OnBoundPasswordChanged));

        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword",
            typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));

        private static readonly DependencyProperty UpdatingPassword =
            DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant),
                new PropertyMetadata(false));

        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;

            // A value set while BindPassword is false is stored but not pushed into the box.
            if (d == null || !GetBindPassword(d))
                return;

            // this might be a bit ugly
            box.PasswordChanged -= HandlePasswordChanged;

            // Detaching the handler around the assignment keeps the write to Password from raising
            // PasswordChanged and feeding the same value straight back into BoundPassword.
            string newPassword = (string) e.NewValue;

            // When the change came from HandlePasswordChanged, the box already holds this text, so
            // it is left untouched.
            if (!GetUpdatingPassword(box)) box.Password = newPassword;

            box.PasswordChanged += HandlePasswordChanged;
        }

        private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // when the BindPassword attached property is set on a PasswordBox,
            if (!(dp is PasswordBox box))
                return;

            var wasBound = (bool) e.OldValue;
            var needToBind = (bool) e.NewValue;

            // Removing the old subscription before adding the new one keeps at most one handler
            // from this property attached to the box.
            if (wasBound)
                box.PasswordChanged -= HandlePasswordChanged;

            if (needToBind)
                box.PasswordChanged += HandlePasswordChanged;
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = sender as PasswordBox;

            // The flag brackets the write because OnBoundPasswordChanged runs synchronously inside
            // SetBoundPassword and must see it set to skip writing back into Password.
            SetUpdatingPassword(box, true);
            SetBoundPassword(box, box.Password);
            SetUpdatingPassword(box, false);
        }

        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }

        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool) dp.GetValue(BindPassword);
        }

        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string) dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool) dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
