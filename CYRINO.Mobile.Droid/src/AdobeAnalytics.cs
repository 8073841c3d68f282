/*
 * Sends analytics events and screen views to the Adobe Mobile SDK for Android, converting each
 * call's string parameters into a dictionary of Java objects. The constructor configures the SDK
 * once from a bundled asset. After that, each tracking method builds a fresh dictionary: it adds
 * user context data if an identifier provider has been set, then adds the caller's parameters. It
 * then hands the dictionary to the SDK and writes a trace line. Ending a timed event skips the
 * user context.
 */
using Android.Content;
using CYRINO.Mobile.Analytics;
using CYRINO.Mobile.Analytics.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Application = Android.App.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Mobile.Droid
{
    public class AdobeAnalytics : IAnalyticsService
    {
        /// <summary>
        /// Stays null until SetUserIdentifierProvider is called, and while null no user context
        /// data is attached to any call.
        /// </summary>
        private IUserIdentifierProvider _userIdentifierProvider;

        public LogLevel LogLevel { get; set; }

        public string Name { get; } = "Adobe Analytics";

        /// <summary>
        /// All SDK setup happens here, before any tracking call. The SDK gets the application
        /// context, its config from the stream opened on the asset at configBandlePath, and the
        /// debug logging flag.
        /// </summary>
        public AdobeAnalytics(Context applicationContext, string configBandlePath, bool isDebug)
        {
            Com.Adobe.Mobile.Config.SetContext(applicationContext);
            Com.Adobe.Mobile.Config.OverrideConfigStream(applicationContext.Assets.Open(configBandlePath));
            Com.Adobe.Mobile.Config.DebugLogging = new Java.Lang.Boolean(isDebug);
        }

        public void SetUserIdentifierProvider(IUserIdentifierProvider provider)
        {
            _userIdentifierProvider = provider;
        }

        public void TrackEvent(string eventName, Dictionary<string, string> parameters)
        {
            var jParameters = new Dictionary<string, Java.Lang.Object>();

            AddContextData(ref jParameters);
            AddParameters(parameters, ref jParameters);
            Com.Adobe.Mobile.Analytics.TrackAction(eventName, jParameters);

            Logger.Trace($"{Name}: Track Action - {eventName}", LogLevel);
        }

        public void TrackView(string viewName, Dictionary<string, string> parameters)
        {
            var jParameters = new Dictionary<string, Java.Lang.Object>();

            AddContextData(ref jParameters);
            AddParameters(parameters, ref jParameters);
            Com.Adobe.Mobile.Analytics.TrackState(viewName, jParameters);

            Logger.Trace($"{Name}: Track Screen View - {viewName}", LogLevel);
        }

        public void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters)
        {
            var jParameters = new Dictionary<string, Java.Lang.Object>();

            AddContextData(ref jParameters);
            AddParameters(parameters, ref jParameters);
            Com.Adobe.Mobile.Analytics.TrackTimedActionStart(eventName, jParameters);

            Logger.Trace($"{Name}: Track Timed Event - {eventName} started.", LogLevel);
        }

        public void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters)
        {
            var jParameters = new Dictionary<string, Java.Lang.Object>();

            AddParameters(additionalParameters, ref jParameters);

            // The extra parameters reach the SDK only through an update sent before the end call,
            // and the end call itself carries no context data. If the parameters are null or
            // empty, only the end is sent.
            if (jParameters.Any())
            {
                Com.Adobe.Mobile.Analytics.TrackTimedActionUpdate(eventName, jParameters);
            }

            Com.Adobe.Mobile.Analytics.TrackTimedActionEnd(eventName, null);
            Logger.Trace($"{Name}: Track Timed Event - {eventName} ended.", LogLevel);
        }

        private void AddContextData(ref Dictionary<string, Java.Lang.Object> dictionary)
        {
            // Nothing is added when no provider is set or it returns null. Otherwise five keys are
            // added, with PartyId converted to its string form.
            var identifier = _userIdentifierProvider?.GetIdentifier();

            if (identifier != null)
            {
                dictionary.Add("MemberID", identifier.MemberId);
                dictionary.Add("UserName", identifier.UserName);
                dictionary.Add("PartyID", identifier.PartyId.ToString());
                dictionary.Add("user.membertype", identifier.MemberType);
                dictionary.Add("Version", GetVersion());
            }
        }

        private void AddParameters(Dictionary<string, string> parameters, ref Dictionary<string, Java.Lang.Object> dictionary)
        {
            if (parameters == null)
            {
                return;
            }

            // Context data is added before this runs, so a parameter named like an existing key,
            // such as MemberID, makes Add throw. The catch logs a warning and keeps the earlier
            // value, so user context wins over a same-named parameter.
            foreach (var parameter in parameters)
            {
                try
                {
                    dictionary.Add(parameter.Key, parameter.Value);
                }
                catch (Exception e)
                {
                    Logger.Warn($"{Name}: Failed adding parameter to context Data - {parameter.Key}:{parameter.Value}. Exception:{e}", LogLevel);
                }
            }
        }

        private static string GetVersion()
        {
            var context = Application.Context;
            // Read from the running app's package info on every tracking call that has user
            // context.
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public void ReportException(Exception exception, Dictionary<string, string> parameters, bool isFatal)
        {
        }
    }
}
