namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Ellemex.Framework.Toolkit;
    using Ellemex.Framework.UXLibrary;
    using Ellemex.Framework.UXLibrary.Controls;
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;

    /// <summary>
    /// Start hook for Wpf.UI
    /// </summary>
    internal class AppStartHook
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppStartHook"/> class.
        /// </summary>
        public AppStartHook()
        {
            Logger.Debug("Entered startup hook for Wpf.UI");
            // The help binding is registered whether or not the running application is an
            // EllemexApplication.
            HelpCommandBinding.BindAll();
            Logger.Debug("Registered global help command binding");
            
            EllemexApplication currentApp = EllemexApplication.Current;
            if (null != currentApp)
            {
                // Tags without a specific handler become licence links that open through the
                // application.
                Bbcode.TagHandlers.RegisterDefaultHandler(new WeblinkFactory(currentApp.OpenLicenseLink));
                Logger.Debug("Added license link to global BBCode handlers");

                if (currentApp.EnableSystemPrefsEvents)
                {
                    Logger.Debug("Enabling system pref change monitoring");
                    GlobalObjects.HighContrastModeRecognition = new SystemPrefsChange();
                }
                else
                {
                    Logger.Debug("Not enabling system pref change monitoring");
                }

                // The flavour resource is merged before the checker runs, so the check sees the
                // final dictionaries.
                this.CreateFlavourResource(currentApp.ApplicationPolicy);
                // Constructed only for its check; it throws FrameworkException when a required
                // resource is missing or unfrozen.
                new ApplicationSpecificsChecker();
            }
            else
            {
                Logger.Warn("EllemexApplication is not available");
            }

            Logger.Debug("Exited startup hook for Wpf.UI");
        }

        /// <summary>
        /// Creates the flavour resource. Depending on
        /// the application flavour, we might take the
        /// Essentials-, Lite- or Trial-specific draw.
        /// </summary>
        /// <param name="policy">The policy to use.</param>
        private void CreateFlavourResource(IApplicationPolicy policy)
        {
            // These application ids get no flavour icon and leave any existing flavour geometry
            // untouched.
            if (policy.GetApplicationId() == "87")
            {
                // do NOT generate flavour icon for Ellemex Expert flavour (Ellemex 2014/2015)
                return;
            }

            if (policy.GetApplicationId() == "143")
            {
                // do NOT generate flavour icon for Ellemex Essentials 2022
                return;
            }

            if (policy.GetApplicationId() == "144")
            {
                // do NOT generate flavour icon for Ellemex Lite 2022
                return;
            }

            // Used to acquire the resource and check
            // for existance.
            ResourceDictionary flavourDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/Elterix.Wpf.UI;Component/Flavours.xaml"),
            };

            // Picked icon.
            object flavourResourceIconPicked = null;

            switch (policy.GetFlavour())
            {
                case ApplicationFlavour.Essentials:
                    flavourResourceIconPicked = flavourDictionary["EllemexEssentialsFlavourGeometry"];
                    break;
                case ApplicationFlavour.Trial:
                    flavourResourceIconPicked = flavourDictionary["EllemexTrialFlavourGeometry"];
                    break;
                case ApplicationFlavour.Lite:
                    flavourResourceIconPicked = flavourDictionary["EllemexLiteFlavourGeometry"];
                    break;
                // Expert has no icon, so nothing is merged for it.
                case ApplicationFlavour.Expert:
                    /*
                     * Original ApplicationLogoExpertFlavourGeometry.png icon is 295px(w) x 85px(h)
                     * (Not rectangular but wider and less high)
                     *
                     * This icon does not fit to eDesigner 7.0.2.2 dialog size (50x50)
                     * Not to mention eDesigner 9/10 where it needs to be 70x70+ to
                     * fit the new UI look and feel introduced with eDesigner 7.1.18 in March 2013.
                     *
                     * Icon could be scaled to 50x50 but I think it is better to avoid an additional icon for the Expert flavour then.
                     *
                     * This icon will never be displayed for Ellemex 2014/2015 since ApplicationPolicy.ApplicationId = 87 (eDesigner) for Experts (for 2014++ only there is Essentials)
                     * (which requires an ApplicationPolicy dll only available for EllemexSIA, not for eDesigner).
                     *
                     * This icon could be displayed for eDesigner 9++ for Experts (for 2014++ only there is Essentials).
                     *
                     * This icon could be displayed for Ellemex Burning ROM iteself in Ellemex 2016. It's the startup splash with flavour Expert
                     * (splash in XAML, merged in WpfUIGlobalDictionaryHook).
                     */
                    break;
            }

            // Flavours without an icon return here and add nothing.
            if (null == flavourResourceIconPicked)
            {
                return;
            }

            // For now, we override the pseudo ellemex brand name
            // resource through these resources.
            var dict = new ResourceDictionary()
            {
                { "Ellemex.Global.ApplicationFlavourGeometry", flavourResourceIconPicked },
            };

            // Added to the hook dictionary, which sits at the lowest precedence in the application
            // resources, so other dictionaries can still override it.
            WpfUIGlobalDictionaryHook.Dictionary.MergedDictionaries.Add(dict);
        }
    }
}
