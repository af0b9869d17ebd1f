/*
 * Attached properties that let a binding reach a PasswordBox's password, which WPF does not expose
 * as a dependency property. Setting BindPassword to true subscribes to PasswordChanged, so typed
 * text flows into BoundPassword, while values bound into BoundPassword are written back into the
 * box. The private UpdatingPassword flag marks changes that started in the box, so they are not
 * echoed back into it.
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

        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached(
            "BindPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));

        private static readonly DependencyProperty UpdatingPassword =
            DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false));

        /// <summary>
        /// Values only reach the box while BindPassword is true, so a value bound before that stays
        /// out of the box until BoundPassword changes again.
        /// </summary>
        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;
            if (d == null || !GetBindPassword(d))
                return;

            // The handler is detached while Password is set, so writing to the box does not raise
            // a change that copies the same value back.
            box.PasswordChanged -= HandlePasswordChanged;

            var newPassword = (string)e.NewValue;

            // The flag is set when the change came from the box itself, and skipping the write
            // then leaves the box's text exactly as typed.
            if (!GetUpdatingPassword(box))
                box.Password = newPassword;

            box.PasswordChanged += HandlePasswordChanged;
        }

        private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            var box = dp as PasswordBox;
            if (box == null)
                return;

            var wasBound = (bool)(e.OldValue);
            var needToBind = (bool)(e.NewValue);

            // The change callback fires only when the value differs, so setting true while already
            // true never subscribes twice.
            if (wasBound)
                box.PasswordChanged -= HandlePasswordChanged;

            if (needToBind)
                box.PasswordChanged += HandlePasswordChanged;
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = sender as PasswordBox;

            // Raising the flag around the copy lets OnBoundPasswordChanged, which runs
            // synchronously inside SetBoundPassword, skip writing the value back.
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
            return (bool)dp.GetValue(BindPassword);
        }

        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
