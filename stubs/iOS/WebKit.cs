// Stand-in for Xamarin.iOS (WebKit framework): WKWebView without a page or script engine, its navigation delegate, the website data store.
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

namespace WebKit
{
    public delegate void WKJavascriptEvaluationResult(NSObject result, NSError error);

    public class WKNavigation : NSObject
    {
    }

    public class WKNavigationDelegate : NSObject
    {
        public virtual void DidStartProvisionalNavigation(WKWebView webView, WKNavigation navigation)
        {
        }

        public virtual void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
        }
    }

    public class WKWebView : UIView
    {
        public WKNavigationDelegate NavigationDelegate { get; set; }
        public bool AllowsLinkPreview { get; set; } = true;

        // No script engine: the handler is told so with an error (WKErrorDomain, WKErrorUnknown).
        public void EvaluateJavaScript(string javascript, WKJavascriptEvaluationResult completionHandler)
        {
            var info = NSDictionary.FromObjectsAndKeys(
                new NSObject[] { new NSString("JavaScript is not run by the stand-in WKWebView") },
                new NSObject[] { new NSString("NSLocalizedDescription") });
            completionHandler?.Invoke(null, new NSError(new NSString("WKErrorDomain"), 1, info));
        }
    }

    public class WKWebsiteDataRecord : NSObject
    {
        public string DisplayName { get; internal set; }
    }

    public class WKWebsiteDataStore : NSObject
    {
        // Nothing loads pages here, so the store starts (and stays) without records.
        readonly List<WKWebsiteDataRecord> records = new List<WKWebsiteDataRecord>();

        public static WKWebsiteDataStore DefaultDataStore { get; } = new WKWebsiteDataStore();

        public static NSSet<NSString> AllWebsiteDataTypes => new NSSet<NSString>(
            new NSString("WKWebsiteDataTypeCookies"), new NSString("WKWebsiteDataTypeDiskCache"),
            new NSString("WKWebsiteDataTypeMemoryCache"), new NSString("WKWebsiteDataTypeLocalStorage"));

        /// <summary>
        /// The handler runs at once on the caller's thread, and dataTypes filters nothing; WebKit
        /// calls back later.
        /// </summary>
        public void FetchDataRecordsOfTypes(NSSet dataTypes, Action<NSArray> completionHandler)
        {
            completionHandler(new NSArray(records.ToArray()));
        }

        /// <summary>
        /// dataTypes is ignored, so each listed record is dropped whole; WebKit removes only the
        /// listed types of data.
        /// </summary>
        public void RemoveDataOfTypes(NSSet dataTypes, WKWebsiteDataRecord[] dataRecords, Action completionHandler)
        {
            records.RemoveAll(r => dataRecords.Contains(r));
            completionHandler?.Invoke();
        }
    }
}
