/*
 * Loads Generic.xaml from the test output folder as plain XML and checks that the VerticalMenu
 * style's template keeps the root name, transform name, state group, states and animation targets
 * that the control looks up. Elements are matched by x:Name through NameOf, and Single makes a
 * missing or duplicated match fail the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Lanvitor.Tests
{
    public class GenericThemeTests
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static string NameOf(XElement element)
        {
            // Returns null for unnamed elements, so the name filters below skip them.
            return (string)element.Attribute(Xaml + "Name");
        }

        //模板须含有VerticalMenu.cs查找的部件、状态和动画
        [Fact]
        public void VerticalMenuTemplateHoldsWhatTheControlLooksUp()
        {
            XDocument document = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Generic.xaml"));
            // The local prefix must map to the Lanvitor namespace, or the TargetType text below
            // would name another type.
            Assert.Equal("clr-namespace:Lanvitor", (string)document.Root.Attribute(XNamespace.Xmlns + "local"));
            XElement style = document.Root.Elements(Presentation + "Style").Single(s => (string)s.Attribute("TargetType") == "local:VerticalMenu");

            // The style must hold exactly one ControlTemplate, and that template exactly one child
            // element.
            XElement root = style.Descendants(Presentation + "ControlTemplate").Single().Elements().Single();
            Assert.Equal(Presentation + "StackPanel", root.Name);
            Assert.Equal("Root", NameOf(root));
            // A missing RenderTransform property element gives null here and fails the test with
            // an exception.
            XElement translate = root.Element(Presentation + "StackPanel.RenderTransform").Elements().Single();
            Assert.Equal(Presentation + "TranslateTransform", translate.Name);
            Assert.Equal("floatMenuTranslate", NameOf(translate));

            XElement group = root.Element(Presentation + "VisualStateManager.VisualStateGroups")
                .Elements(Presentation + "VisualStateGroup").Single(g => NameOf(g) == "CommonStates");
            foreach (string stateName in new[] { "ShowFloatMenu", "HideFloatMenu" })
            {
                XElement state = group.Elements(Presentation + "VisualState").Single(s => NameOf(s) == stateName);
                //SetStoryboardValue改写每个故事板的第一个子动画
                XElement animation = state.Element(Presentation + "Storyboard").Elements().First();
                Assert.Equal(Presentation + "DoubleAnimation", animation.Name);
                Assert.Equal("floatMenuTranslate", (string)animation.Attribute("Storyboard.TargetName"));
                Assert.Equal("X", (string)animation.Attribute("Storyboard.TargetProperty"));
            }
        }
    }
}
