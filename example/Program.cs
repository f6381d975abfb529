/*
 * Opens one window whose content is a VerticalMenu built from a single item string, gives its
 * buttons a dark background and shows the clicked button's Tag in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lanvitor;

namespace VerticalMenuExample
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            VerticalMenu verticalMenu = new VerticalMenu("首页;新闻|关于");
            //深色按钮背景，让白色文字看得清
            Style buttonStyle = new Style(typeof(Button));
            buttonStyle.Setters.Add(new Setter(Control.BackgroundProperty, Brushes.DarkSlateBlue));
            verticalMenu.ButtonStyle = buttonStyle;
            //显示被点击的菜单项
            verticalMenu.ButtonClick += (sender, e) => MessageBox.Show((string)((Button)sender).Tag);
            // Run blocks until the window closes.
            new Application().Run(new Window() { Title = "VerticalMenu", Content = verticalMenu });
        }
    }
}
