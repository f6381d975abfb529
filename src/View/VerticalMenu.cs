/*
 * A templated control that turns a delimited string or a string array into a vertical column of
 * buttons, and slides that column in and out on mouse hover. Menu text is split on ';' or '|' into
 * _menuList. OnApplyTemplate finds the Root panel, the show and hide storyboards of the
 * CommonStates group and the floatMenuTranslate transform, then AnalyzeMenu fills Root with one
 * button per entry. Mouse enter and leave on Root switch between the ShowFloatMenu and
 * HideFloatMenu states, whose animations end at ViewportOffset and ViewlessOffset. Each button
 * click is passed on through ButtonClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Lanvitor
{
    [TemplatePart(Name = "Root", Type = typeof(StackPanel))]
    [TemplateVisualState(Name = "ShowFloatMenu", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "HideFloatMenu", GroupName = "CommonStates")]
    public partial class VerticalMenu : Control
    {

        /// <summary>
        /// Setting Menus re-splits the text through OnMenusPropertyChanged, replacing any list
        /// given to a constructor.
        /// </summary>
        public static readonly DependencyProperty MenusProperty =
            DependencyProperty.Register("Menus", typeof(string), typeof(VerticalMenu), new PropertyMetadata(OnMenusPropertyChanged));
        /// <summary>
        /// Raised with the clicked Button as sender; its Tag holds the entry's text, so handlers
        /// can tell entries apart.
        /// </summary>
        public event RoutedEventHandler ButtonClick;

        //保存菜单项数组
        private string[] _menuList;

        #region 依赖属性
        public string Menus
        {
            get { return (string)GetValue(MenusProperty); }
            set { SetValue(MenusProperty, value); }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// DefaultStyleKey makes the control look up its default style, and so its template, under
        /// the VerticalMenu type.
        /// </summary>
        public VerticalMenu()
        {
            this.DefaultStyleKey = typeof(VerticalMenu);
        }

        /// <summary>
        /// Both separators count, so "Home;Files|Help" gives three entries, and "A;;B" gives an
        /// empty-labelled middle button. Only _menuList is set here, so the Menus property itself
        /// stays unset.
        /// </summary>
        public VerticalMenu(string menus)
            : this()
        {
            this._menuList = menus.Split(new char[] { ';', '|' });
        }

        /// <summary>
        /// The array reference is stored as given, and buttons are built from it when the template
        /// is applied.
        /// </summary>
        public VerticalMenu(string[] menus)
            : this()
        {
            this._menuList = menus;
        }

        private static void OnMenusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VerticalMenu verticalMenu = d as VerticalMenu;
            if (verticalMenu != null)
            {
                // A null value becomes an empty list, so an applied menu is cleared and its height
                // set to 0. Before the template exists, only the list is stored and
                // OnApplyTemplate builds the buttons later.
                verticalMenu._menuList = e.NewValue == null ? new string[0] : e.NewValue.ToString().Split(new char[] { ';', '|' });
                //模板已应用时，重新生成菜单项
                if (verticalMenu.Root != null)
                {
                    verticalMenu.AnalyzeMenu();
                }
            }
        }
        #endregion
        //根布局元素
        private StackPanel _root;
        /// <summary>
        /// The setter moves the hover handlers from the old panel to the new one, so re-applying
        /// the template neither leaves handlers on a discarded panel nor subscribes twice.
        /// </summary>
        private StackPanel Root
        {
            get { return _root; }
            set
            {
                if (_root != null)
                {
                    _root.MouseEnter -= RootMouseEnter;
                    _root.MouseLeave -= RootMouseLeave;
                }
                _root = value;
                if (_root != null)
                {
                    _root.MouseEnter += RootMouseEnter;
                    _root.MouseLeave += RootMouseLeave;
                }
            }
        }

        #region OnApplyTemplate()方法：在OnApplyTemplate()方法中获取所有的模板数据，和添加事件监听
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //根灵活需要的布局
            Root = GetTemplateChild("Root") as StackPanel;
            //添加弹出菜单使用的动画效果
            if (Root != null)
            {
                IList list = null;
                // The state groups are read from the Root element, so the template must declare
                // CommonStates on that panel for the storyboards to be found.
                IList stateGroups = VisualStateManager.GetVisualStateGroups(Root);
                foreach (VisualStateGroup group in stateGroups)
                {
                    if (group.Name == "CommonStates")
                    {
                        list = group.States;
                        break;
                    }
                }
                if (list != null)
                {
                    // The storyboards are kept so SetStoryboardValue can later rewrite their end
                    // values.
                    foreach (VisualState state in list)
                    {
                        string stateName = state.Name;
                        if (stateName == "ShowFloatMenu")
                        {
                            _storyboardShow = state.Storyboard;
                        }
                        else if (stateName == "HideFloatMenu")
                        {
                            _storyboardHide = state.Storyboard;
                        }
                    }
                }
            }
            //添加视图外坐标需要的动画
            _floatMenuTranslate = this.GetTemplateChild("floatMenuTranslate") as TranslateTransform;
            if (_floatMenuTranslate != null)
            {
                // The menu starts at the hidden offset, so it is out of view until the first
                // hover.
                _floatMenuTranslate.X = ViewlessOffset;
            }

            //设置动画数据
            SetStoryboardValue();

            //根据菜单生成滑动菜单条
            AnalyzeMenu();
        }
        #endregion

        #region Dependency Properties 依赖属性
        //依赖属性ViewlessOffsetProperty为菜单指定4条属性：
        //1）名称为ViewlessOffset；
        //2）值的类型为Double；
        //3）所有者的类型为VerticalMenu；
        //4）默认的值为－38
        public static readonly DependencyProperty ViewlessOffsetProperty =
            DependencyProperty.Register("ViewlessOffset", typeof(double), typeof(VerticalMenu), new PropertyMetadata(-38.0, OnViewlessOffsetPropertyChanged));
        /// <summary>
        /// X position of the hidden menu, default -38; it is the hide animation's end value and the
        /// translate's starting X.
        /// </summary>
        public double ViewlessOffset
        {
            get { return (double)GetValue(ViewlessOffsetProperty); }
            set { SetValue(ViewlessOffsetProperty, value); }
        }

        public static readonly DependencyProperty ViewportOffsetProperty =
            DependencyProperty.Register("ViewportOffset", typeof(double), typeof(VerticalMenu), new PropertyMetadata(0.0, OnViewportOffsetPropertyChanged));
        /// <summary>
        /// X position of the shown menu, default 0; it is the show animation's end value.
        /// </summary>
        public double ViewportOffset
        {
            get { return (double)GetValue(ViewportOffsetProperty); }
            set { SetValue(ViewportOffsetProperty, value); }
        }

        public static readonly DependencyProperty ButtonStyleProperty =
            DependencyProperty.Register("ButtonStyle", typeof(Style), typeof(VerticalMenu), null);
        /// <summary>
        /// Applied only when a button is built, so a later change restyles nothing until the
        /// buttons are rebuilt.
        /// </summary>
        public Style ButtonStyle
        {
            get { return (Style)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        private static void OnViewlessOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VerticalMenu verticalMenu = d as VerticalMenu;
            if (verticalMenu != null)
            {
                //模板已应用时，菜单移到新的视图外坐标
                if (verticalMenu._floatMenuTranslate != null)
                {
                    // The menu jumps to the new hidden position at once, without animating.
                    verticalMenu._floatMenuTranslate.X = (double)e.NewValue;
                }
                verticalMenu.SetStoryboardValue();
            }
        }

        private static void OnViewportOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VerticalMenu verticalMenu = d as VerticalMenu;
            if (verticalMenu != null)
            {
                verticalMenu.SetStoryboardValue();
            }
        }
        #endregion
        #region 动画效果
        private void ChangeVisualState(bool show)
        {
            // Passing true lets the template's transitions play between the two states.
            VisualStateManager.GoToState(this, show ? "ShowFloatMenu" : "HideFloatMenu", true);
        }
        private TranslateTransform _floatMenuTranslate;
        private Storyboard _storyboardHide;
        private Storyboard _storyboardShow;

        //设置动画数据：弹出动画停在视图内坐标，隐藏动画停在视图外坐标
        private void SetStoryboardValue()
        {
            // The first child of each storyboard is cast to DoubleAnimation, so the template must
            // put a DoubleAnimation there, or the cast throws InvalidCastException.
            if (_storyboardShow != null)
            {
                ((DoubleAnimation)_storyboardShow.Children[0]).To = ViewportOffset;
            }
            if (_storyboardHide != null)
            {
                ((DoubleAnimation)_storyboardHide.Children[0]).To = ViewlessOffset;
            }
        }
        private void RootMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState(true);
        }

        private void RootMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState(false);
        }
        #endregion
        #region 菜单项
        //动态生成菜单项
        private void AnalyzeMenu()
        {
            // With no list, either from the default constructor with Menus unset, Root keeps
            // whatever the template put in it.
            if (_menuList != null)
            {
                Root.Children.Clear();
                foreach (string buttonContent in _menuList)
                {
                    Root.Children.Add(MakeButton(buttonContent));
                }
                // Matches the 45-wide buttons.
                Root.Width = 45;
                // Each button is 109 high plus 2 top and 2 bottom margin, 113 in all, so three
                // entries give a height of 339.
                Root.Height = (_menuList.Length ) * (109 + 4);
            }
        }
        #endregion

        #region 生成按钮
        //生成按钮
        private Button MakeButton(string buttonContent)
        {
            // Tag keeps the raw entry text for ButtonClick handlers, separate from the visual
            // content.
            Button button = new Button()
            {
                Tag = buttonContent,
                HorizontalAlignment = HorizontalAlignment.Center,
                Width = 45,
                Height = 109,
                Margin = new Thickness() {  Left = 0,  Top = 2, Right = 0,  Bottom = 2 },
                Style = this.ButtonStyle
            };
            // The 20-wide TextBlock with wrapping makes the label run down the tall button rather
            // than across it.
            button.Content = new TextBlock()
            {
                Height = 68,
                Width = 20,
                FontFamily=new FontFamily("Microsoft YaHei")  ,
                FontSize=13,
                Foreground=new SolidColorBrush(Colors.White),
                TextAlignment= TextAlignment.Center,
                TextWrapping=TextWrapping.Wrap,
                Text = buttonContent
            };
            button.Click += MouseClickEventHandler;
            return button;
        }
        //按钮点击处理程序
        private void MouseClickEventHandler(object sender, RoutedEventArgs e)
        {
            // Without subscribers a click does nothing.
            if (ButtonClick != null)
                ButtonClick(sender, e);
        }
        #endregion
    }
}
