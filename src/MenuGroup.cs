/*
 * Menu data. Each MenuItem holds a title, the page type MainPage creates when it is tapped, and
 * optional web view settings. MenuGroup is a titled observable collection of items.
 */
using System;
using System.Collections.ObjectModel;

namespace Bradevex
{
    public class MenuItem
    {
        public string Title { get; set; }

        public Type TargetType { get; set; }

        public bool IsWebView { get; set; }

        public string WebViewUrl { get; set; }

        /// <summary>
        /// Without the optional arguments an item is not a web view and has an empty URL.
        /// </summary>
        public MenuItem(string title, Type targetType, bool webview = false, string url = "")
        {
            Title = title;
            TargetType = targetType;
            IsWebView = webview;
            WebViewUrl = url;
        }
    }

    public class MenuGroup: ObservableCollection<MenuItem>
    {
        public string Title { get; set; }

        public MenuGroup(string title)
        {
            Title = title;
        }
    }
}
