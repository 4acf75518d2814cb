/*
 * Builds a window of five WebView2 panes in code and switches between grid layouts of those panes.
 * The constructor first lets the XAML create ContentGrid and the mode buttons, then builds each
 * pane as a Grid holding an optional navigation row above a WebView2, then styles the mode
 * buttons. Pane 0 shows the manual page and has no navigation row; panes 1 to 4 each get back,
 * forward, reload, an address box and shortcut buttons, whose handlers receive the pane index
 * captured at build time. SetActiveViews alone decides which panes sit in ContentGrid and in which
 * cell, and every layout button goes through it. When a navigation in panes 1 to 4 finishes, that
 * pane's address box is refilled with the page's address.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;




namespace Silhouette
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Slot 0 is the manual pane and slots 1 to 4 are the browsing panes; index i here always
        /// pairs with viewGrids[i].
        /// </summary>
        private WebView2[] webViews = new WebView2[5];
        /// <summary>
        /// Each entry is the container for one pane, and it is this container, not the WebView2,
        /// that SetActiveViews places into ContentGrid.
        /// </summary>
        private Grid[] viewGrids = new Grid[5];

        public MainWindow()
        {
            // Must run first: ContentGrid and the viewMode buttons used by the next two calls are
            // created by the XAML here.
            InitializeComponent();
            InitializeWebViews();
            Window_Loaded();
        }

        //WebView 네비게이션
        private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            WebView2 webView = sender as WebView2;
            // Maps the event source back to its pane number; only panes 1 to 4 subscribe to this
            // event, so the lookup normally finds 1 to 4.
            int index = Array.IndexOf(webViews, webView);
            if (index != -1)
            {
                string currentUrl = webView.Source.AbsoluteUri;
                // Relies on the layout built in InitializeWebViews, where the first StackPanel in
                // a pane grid is its navigation row and the first TextBox in it is the address
                // box; First throws if either is absent.
                var stackPanel = viewGrids[index].Children.OfType<StackPanel>().First();
                var textBox = stackPanel.Children.OfType<TextBox>().First();
                textBox.Text = currentUrl;
            }
        }

        private void WebView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            var webView = sender as WebView2;
            // Tag acts as a one-shot pass: a true value lets exactly one navigation start and is
            // reset to false, so the next navigation is cancelled unless Tag is set to true again.
            if (webView.Tag is bool allowed && allowed)
            {
                webView.Tag = false;
            }
            else
            {
                // 허용되지 않은 경우 탐색을 취소
                e.Cancel = true;
            }
        }

        // URL 확인 메서드
        private bool IsUrlAllowed(string url)
        {
            // 매뉴얼 주소가 URL에 포함되지 않았는지 확인
            return !url.Contains("https://www.viewer-home.example/silhouette/");
        }

        //Manual
        private void Manual_Click(object sender, RoutedEventArgs e)
        {
            // Sends pane 0 back to the manual page before showing it, so the manual view always
            // opens on its start page.
            webViews[0].Source = new Uri("https://www.viewer-home.example/silhouette/");
            SetActiveViews(0, 1);
        }

        // 단일 화면 볌기
        private void OneView_Click(object sender, RoutedEventArgs e)
        {
            // Mode 1 with count 1 gives a one-by-one grid showing pane 1 only.
            SetActiveViews(1, 1);
        }

        // 두 개의 화면 볌기
        private void TwoViews_v_Click(object sender, RoutedEventArgs e)
        {
            // Mode 2 with count 2 gives one row and two columns, so panes 1 and 2 sit side by
            // side.
            SetActiveViews(2, 2);
        }
        private void TwoViews_h_Click(object sender, RoutedEventArgs e)
        {
            // Mode 100 is the stacked layout: two rows and one column, pane 1 above pane 2.
            SetActiveViews(100, 2);
        }

        // 네 개의 화면 볌기
        private void FourViews_Click(object sender, RoutedEventArgs e)
        {
            // Mode 3 with count 4 gives a two-by-two grid holding panes 1 to 4.
            SetActiveViews(3, 4);
        }

        // 임시로 둘 위치
        private void InitializeWebViews()
        {
            for (int i = 0; i < webViews.Length; i++)
            {
                // A C# for loop shares one variable i across iterations, so lambdas capturing i
                // would all see 5 once the loop ends; this per-iteration copy gives each pane's
                // handlers their own index.
                int current_index = i;  // 현재 인덱스를 로컬 변수에 저장

                // Panes start collapsed; SetActiveViews makes a pane visible only when it places
                // that pane.
                viewGrids[i] = new Grid { Visibility = Visibility.Collapsed };

                if (i > 0)
                {
                    // 주소창 행 만들기
                    StackPanel navigationPanel = new StackPanel { Orientation = Orientation.Horizontal, Height = 30 };
                    Button backButton = new Button { Content = "Back", Width = 50 };
                    backButton.Click += (sender, e) => simpleButton_Click(sender, e, current_index, 0);
                    Button frontButton = new Button { Content = "Forward", Width = 70 };
                    frontButton.Click += (sender, e) => simpleButton_Click(sender, e, current_index, 1);
                    Button refreshButton = new Button { Content = "Refresh", Width = 70 };
                    refreshButton.Click += (sender, e) => simpleButton_Click(sender, e, current_index, 2);
                    TextBox addressBar = new TextBox { Width = 200 };
                    addressBar.KeyDown += (sender, e) => AddressBar_KeyDown(sender, e, current_index);
                    Button goButton = new Button { Content = "Go", Width = 30 };
                    // addressBar.Text is read inside the lambda, so the text at click time is
                    // used, not the empty text present at build time.
                    goButton.Click += (sender, e) => urlInputButton_Click(sender, e, current_index, addressBar.Text);
                    Button urlButton1 = new Button { Content = "Google", Width = 60, FontSize = 12 };
                    urlButton1.Click += (sender, e) => urlButton_Click(sender, e, current_index, "https://www.google.com");
                    Button urlButton2 = new Button { Content = "Naver", Width = 60, FontSize = 12 };
                    urlButton2.Click += (sender, e) => urlButton_Click(sender, e, current_index, "https://www.naver.com");
                    Button urlButton3 = new Button { Content = "Youtube", Width = 60, FontSize = 12 };
                    urlButton3.Click += (sender, e) => urlButton_Click(sender, e, current_index, "https://www.youtube.com");

                    navigationPanel.Children.Add(backButton);
                    navigationPanel.Children.Add(frontButton);
                    navigationPanel.Children.Add(refreshButton);
                    navigationPanel.Children.Add(addressBar);
                    navigationPanel.Children.Add(goButton);
                    navigationPanel.Children.Add(urlButton1);
                    navigationPanel.Children.Add(urlButton2);
                    navigationPanel.Children.Add(urlButton3);
                    
                    ApplyButtonStyles(backButton);
                    ApplyButtonStyles(frontButton);
                    ApplyButtonStyles(refreshButton);
                    ApplyTextBoxStyles(addressBar);
                    ApplyButtonStyles(goButton);
                    ApplyButtonStyles(urlButton1);
                    ApplyButtonStyles(urlButton2);
                    ApplyButtonStyles(urlButton3);

                    // 웹뷰 행 만들기
                    webViews[i] = new WebView2
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch
                    };
                    // Every browsing pane opens on the same start page.
                    webViews[i].Source = new Uri("http://www.viewer-home.example");

                    Grid.SetRow(navigationPanel, 0);
                    // Row 1 is the star-sized row defined below, so the page fills whatever height
                    // the auto-sized navigation row leaves.
                    Grid.SetRow(webViews[i], 1);
                    Grid.SetColumnSpan(navigationPanel, 1);
                    Grid.SetColumnSpan(webViews[i], 1);

                    viewGrids[i].RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    viewGrids[i].RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                    viewGrids[i].Children.Add(navigationPanel);
                    viewGrids[i].Children.Add(webViews[i]);
                    ContentGrid.Children.Add(viewGrids[i]);

                    // Only browsing panes subscribe, which is why pane 0 needs no address box for
                    // the completed handler.
                    webViews[i].NavigationCompleted += WebView_NavigationCompleted;
                }

                else
                {
                    webViews[i] = new WebView2
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch
                    };
                    webViews[0].Source = new Uri("https://www.viewer-home.example/silhouette/");

                    // Pane 0 puts its WebView2 in row 1 with nothing in row 0, so the auto-sized
                    // top row takes no height.
                    Grid.SetRow(webViews[i], 1);
                    Grid.SetColumnSpan(webViews[i], 1);

                    viewGrids[i].RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    viewGrids[i].RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                    viewGrids[i].Children.Add(webViews[i]);
                    ContentGrid.Children.Add(viewGrids[i]);

                    // Runs on the first pass, when only pane 0 exists: it clears ContentGrid and
                    // shows pane 0. Panes 1 to 4, added on later passes, stay in ContentGrid
                    // collapsed until a layout button clears and rebuilds it.
                    SetActiveViews(0, 1);
                }
                // This sits inside the loop, so five separate three-second timers start; each one
                // runs Timer_Tick once and stops itself.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(3);
                timer.Tick += Timer_Tick;
                timer.Start();
            }
        }

        // UI 버튼 활성 함수
        private void Timer_Tick(object sender, EventArgs e)
        {
            // The manual button viewMode0Btn is not touched here; only the four layout buttons are
            // switched on.
            viewMode1Btn.IsEnabled = true;
            viewMode2vBtn.IsEnabled = true;
            viewMode2hBtn.IsEnabled = true;
            viewMode3Btn.IsEnabled = true;
            ((DispatcherTimer)sender).Stop();
        }

        // Webview 활성화 함수
        private void SetActiveViews(int mode, int count)
        {
            // Detaching every pane first is required because a WPF element can belong to only one
            // parent panel, and re-adding a pane that is still a child of ContentGrid throws.
            // Panes left out of the new layout keep their Visibility but are no longer in the
            // tree.
            ContentGrid.Children.Clear();
            ContentGrid.ColumnDefinitions.Clear();
            ContentGrid.RowDefinitions.Clear();
            int rows = 0;
            int columns = 0;
            // Grid size comes from mode and count. Examples: mode 0 or 1 with count 1 gives 1x1,
            // mode 2 with count 2 gives 1 row by 2 columns, mode 3 with count 4 gives 2x2, mode
            // 100 with count 2 gives 2 rows by 1 column. Mode 100 with any other count leaves both
            // at 0, and a Grid with no definitions treats its area as one cell.
            if (mode < 100)
            {
                rows = (count == 4) ? 2 : 1;
                columns = (count >= 2) ? 2 : 1;
            }
            else if (mode == 100)
            {
                if (count == 2)
                {
                    rows = 2;
                    columns = 1;
                }
            }
            for (int i = 0; i < rows; i++)
            {
                ContentGrid.RowDefinitions.Add(new RowDefinition());
            }
            for (int i = 0; i < columns; i++)
            {
                ContentGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // A separate if from the chain below; mode 0 matches none of those branches, so only
            // pane 0 is placed.
            if (mode == 0)
            {
                Grid.SetRow(viewGrids[0], 0);
                Grid.SetColumn(viewGrids[0], 0);
                viewGrids[0].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[0]);
            }

            if (mode == 1)
            {
                Grid.SetRow(viewGrids[1], 0);
                Grid.SetColumn(viewGrids[1], 0);
                viewGrids[1].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[1]);
            }

            else if (mode == 2)
            {
                Grid.SetRow(viewGrids[1], 0);
                Grid.SetColumn(viewGrids[1], 0);
                viewGrids[1].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[1]);

                Grid.SetRow(viewGrids[2], 0);
                Grid.SetColumn(viewGrids[2], 1);
                viewGrids[2].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[2]);
            }

            else if (mode == 3)
            {
                Grid.SetRow(viewGrids[1], 0);
                Grid.SetColumn(viewGrids[1], 0);
                viewGrids[1].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[1]);

                Grid.SetRow(viewGrids[2], 0);
                Grid.SetColumn(viewGrids[2], 1);
                viewGrids[2].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[2]);

                Grid.SetRow(viewGrids[3], 1);
                Grid.SetColumn(viewGrids[3], 0);
                viewGrids[3].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[3]);

                Grid.SetRow(viewGrids[4], 1);
                Grid.SetColumn(viewGrids[4], 1);
                viewGrids[4].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[4]);
            }
            else if (mode == 100)
            {
                Grid.SetRow(viewGrids[1], 0);
                Grid.SetColumn(viewGrids[1], 0);
                viewGrids[1].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[1]);

                Grid.SetRow(viewGrids[2], 1);
                Grid.SetColumn(viewGrids[2], 0);
                viewGrids[2].Visibility = Visibility.Visible;
                ContentGrid.Children.Add(viewGrids[2]);
            }
        }

        // 주소창 버튼
        private void urlButton_Click(object sender, RoutedEventArgs e, int index, string url)
        {
            // Index comes from the captured loop value, 1 to 4, so this bound check always passes
            // for handlers built in InitializeWebViews.
            if (index < webViews.Length)
            {
                webViews[index].Source = new Uri(url);
            }
        }

        // 주소창 엔터 입력
        private void AddressBar_KeyDown(object sender, KeyEventArgs e, int index)
        {
            if (e.Key == Key.Return)
            {
                TextBox textBox = sender as TextBox;
                string url = textBox.Text.Trim();

                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    url = "https://" + url;
                }

                // Only an absolute address is accepted; text that still fails after the https
                // prefix, such as one containing a space, shows the message and leaves the pane
                // where it was.
                if (Uri.TryCreate(url, UriKind.Absolute, out Uri validUri))
                {
                    webViews[index].Source = validUri;
                }
                else
                {
                    MessageBox.Show("Invalid URL");
                }
            }
        }

        // 이전, 이후, 재시작 버튼
        private void simpleButton_Click(object sender, RoutedEventArgs e, int index, int select)
        {
            if (index < webViews.Length)
            {
                // select is 0 for back, 1 for forward and 2 for reload as wired in
                // InitializeWebViews; any other value does nothing.
                switch (select)
                {
                    case 0:
                        webViews[index].GoBack();
                        break;
                    case 1:
                        webViews[index].GoForward();
                        break;
                    case 2:
                        webViews[index].Reload();
                        break;
                }

            }
        }

        // url 입력 버튼
        private void urlInputButton_Click(object sender, RoutedEventArgs e, int index, string url)
        {
            if (index < webViews.Length)
            {
                // Same normalisation as the Enter key path in AddressBar_KeyDown, so Go and Enter
                // open the same address for the same text.
                string target = url.Trim();
                if (!target.StartsWith("http://") && !target.StartsWith("https://"))
                {
                    target = "https://" + target;
                }
                if (Uri.TryCreate(target, UriKind.Absolute, out Uri validUri))
                {
                    webViews[index].Source = validUri;
                }
                else
                {
                    MessageBox.Show("Invalid URL");
                }
            }
        }

        // 버튼 초기 설정
        private void Window_Loaded()
        {
            // Called from the constructor rather than from a Loaded event, which works because
            // InitializeComponent has already created these buttons.
            StyleButton(viewMode0Btn);
            StyleButton(viewMode1Btn);
            StyleButton(viewMode2vBtn);
            StyleButton(viewMode2hBtn);
            StyleButton(viewMode3Btn);
        }

        // 버튼 내부 초기 설정
        private void StyleButton(Button button)
        {
            // The mode buttons get 10 units of padding and no border, while the navigation buttons
            // in ApplyButtonStyles keep their border and use 5.
            button.Background = new SolidColorBrush(Color.FromRgb(243, 243, 243)); // winSmoke
            button.BorderThickness = new Thickness(0);
            button.Padding = new Thickness(10);
        }

        private void ApplyButtonStyles(Button button)
        {
            // 버튼 스타일
            button.Background = new SolidColorBrush(Color.FromRgb(243, 243, 243)); // 밝은 회색 배경
            button.Foreground = new SolidColorBrush(Colors.Black); // 글씨색
            button.Padding = new Thickness(5); // 버튼 내부 여백
        }

        private void ApplyTextBoxStyles(TextBox textBox)
        {
            // 텍스트박스 스타일
            textBox.FontFamily = new FontFamily("Segoe UI");
            // These direct settings give the address box its look as soon as it is created.
            textBox.FontSize = 14;
            textBox.Foreground = new SolidColorBrush(Colors.DarkSlateGray); // 텍스트 색상
            textBox.Background = new SolidColorBrush(Colors.WhiteSmoke); // 배경색
            textBox.BorderBrush = new SolidColorBrush(Colors.Gray); // 테두리
            textBox.BorderThickness = new Thickness(2); 
            textBox.Padding = new Thickness(5); // 패딩

            // 호버 시 효과
            Style textBoxStyle = new Style(typeof(TextBox));
            textBoxStyle.Setters.Add(new Setter(TextBox.BackgroundProperty, new SolidColorBrush(Colors.WhiteSmoke)));
            textBoxStyle.Setters.Add(new Setter(TextBox.BorderBrushProperty, new SolidColorBrush(Colors.Gray)));
            textBoxStyle.Setters.Add(new Setter(TextBox.BorderThicknessProperty, new Thickness(2)));

            // While the box has keyboard focus, this trigger sets a light yellow background and an
            // orange border.
            Trigger isFocusedTrigger = new Trigger
            {
                Property = TextBox.IsFocusedProperty,
                Value = true
            };
            isFocusedTrigger.Setters.Add(new Setter(TextBox.BackgroundProperty, new SolidColorBrush(Colors.LightYellow)));
            isFocusedTrigger.Setters.Add(new Setter(TextBox.BorderBrushProperty, new SolidColorBrush(Colors.Orange)));
            textBoxStyle.Triggers.Add(isFocusedTrigger);

            // While the pointer is over the box, this trigger sets a light grey background.
            Trigger isMouseOverTrigger = new Trigger
            {
                Property = TextBox.IsMouseOverProperty,
                Value = true
            };
            isMouseOverTrigger.Setters.Add(new Setter(TextBox.BackgroundProperty, new SolidColorBrush(Colors.LightGray)));
            textBoxStyle.Triggers.Add(isMouseOverTrigger);

            // Assigning Style replaces any style the box had before this call.
            textBox.Style = textBoxStyle;
        }
    }

}
