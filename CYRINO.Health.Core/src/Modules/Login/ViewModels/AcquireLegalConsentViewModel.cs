/*
 * Backs the legal consent screen by giving the view fixed styles, label texts and the full license
 * text to bind, plus three navigation commands. Tapping agree first reports the approval to
 * ILoginDataManager, which is resolved from the MvvmCross container when the command runs, and
 * then opens the login screen with an empty user name. The privacy policy and licence agreement
 * commands only navigate to their own view models. The agree and privacy policy commands are built
 * once and cached in fields, while the licence agreement command is rebuilt on every read. All
 * three take this view model's CanExecuteCommand() result.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.ViewModels.Settings;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    public class AcquireLegalConsentViewModel : AlbevanViewModel
    {
        #region Fields
        /// <summary>
        /// Created on the first read of IAgreeCommand and reused afterwards, so every binding sees
        /// the same command instance.
        /// </summary>
        private ICommand _iAgreeCommand;
        /// <summary>
        /// Same lazy cache for ViewPrivacyPolicyCommand; both fields stay null until their property
        /// is first read.
        /// </summary>
        private ICommand _viewPrivacyPolicyCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// Nothing is injected here: the login data manager is looked up inside the agree command
        /// instead, so building this view model does not require that service to be registered.
        /// </summary>
        public AcquireLegalConsentViewModel()
        {
            AnalyticsTitle = "Legal Consent";
            // Display and analytics titles are the same literal on this screen.
            DisplayTitle = "Legal Consent";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Getter-only auto-properties with initializers read AppRes once, when the instance is
        /// built, so a later reassignment in the colour guide does not reach an existing view
        /// model.
        /// </summary>
        public XColor BackgroundColor { get; } = AppRes.ColorGuide.White;

        /// <summary>
        /// Virtual, so a derived view model can supply another separator colour; Gray10 is also the
        /// pressed background in BackgroundStyle.
        /// </summary>
        public virtual XColor SeparatorColor { get; } = AppRes.ColorGuide.Gray10;

        /// <summary>
        /// Normal, pressed and disabled text all use Gray4, so body text looks the same whatever
        /// state its control is in.
        /// </summary>
        public virtual XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f
        };

        /// <summary>
        /// Only the pressed state differs, switching from White to Gray10 to show a touch.
        /// </summary>
        public virtual XStyle BackgroundStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10
        };

        /// <summary>
        /// Transparent in every state with a single text colour, so an expand label shows no visual
        /// change when pressed or disabled.
        /// </summary>
        public virtual XStyle ExpandLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5, Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5, Font = FontType.System_Regular,
            Size = 17
        };

        /// <summary>
        /// Expression-bodied, unlike the styles above, so AppRes is read again on each access; this
        /// property and LayoutStyle both return the accordion collapsed style.
        /// </summary>
        public XStyle ExpandedLayoutStyle => AppRes.StyleGuide.AccordionCollapsedStyle;
        public XStyle LayoutStyle => AppRes.StyleGuide.AccordionCollapsedStyle;

        /// <summary>
        /// The label texts are literals rather than entries from AppRes.Strings, so changing the
        /// wording means editing this class.
        /// </summary>
        public string HeaderMessage => "I have reviewed and consented to the Fitco Privacy Policy and License Agreement.";
        
        public string IAgree => "I Agree";
        
        public string ViewPrivacyPolicy => "View Privacy Policy";
        
        public string ViewLicenseAgreement => "View License Agreement";

        /// <summary>
        /// The only style here that also sets the focused state, keeping the background transparent
        /// and the text Gray5 in all four states.
        /// </summary>
        public XStyle AgreementTitleTextStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Background_Focused = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5, 
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5, 
            Font = FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// Takes the app-wide primary button style once, at construction.
        /// </summary>
        public XStyle ButtonStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;

        /// <summary>
        /// Pressed and disabled backgrounds stay transparent like the normal one; the trailing
        /// comma after Size is legal in a C# object initializer.
        /// </summary>
        public XStyle AgreementTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Size = 14,
        };

        /// <summary>
        /// A verbatim string: its line breaks become paragraph breaks in the shown text and follow
        /// the source file's line endings, each doubled quote yields one quote character, and the
        /// text ends with a blank line.
        /// </summary>
        public string LicenseAgreement => @"PLEASE READ THE TERMS AND CONDITIONS OF THIS END USER LICENSE AGREEMENT CAREFULLY: 
THIS AGREEMENT CONTAINS WARRANTY AND LIABILITY DISCLAIMERS THAT MAY AFFECT YOUR LEGAL RIGHTS. BY INSTALLING, COPYING, OR OTHERWISE USING THE APP, YOU AGREE TO BE BOUND BY THE TERMS OF THIS EULA. THIS EULA REPRESENTS THE ENTIRE AGREEMENT CONCERNING THE APP BETWEEN YOU AND FITCO, AND IT SUPERSEDES ANY PRIOR PROPOSAL, REPRESENTATION, OR UNDERSTANDING BETWEEN THE PARTIES. IF YOU DO NOT AGREE TO THE TERMS OF THIS EULA, DO NOT INSTALL OR USE THE APP.
Fitco Club Operations Company, Inc.’s End-User License Agreement (""EULA"") is a legal agreement between you and Fitco Club Operations Company, Inc. (“Fitco”) for the Fitco Yoga Mobile Application (“App”), including any associated software components. Fitco, not the app store operator, is responsible for the App. The App is protected by copyright laws and international copyright treaties, as well as other intellectual property laws and treaties. The App is licensed, not sold. Fitco reserves all rights not expressly granted to you.
1. GRANT OF LICENSE. Fitco hereby agrees to license the App to you on a non-exclusive and non-transferable basis to you for download on any compatible device you own or control and in accordance with the terms of use set forth in this EULA and in the App. You may not rent, lease, lend, sell, redistribute or sublicense the App. You may not copy (except as expressly permitted by this EULA), decompile, reverse engineer, disassemble, attempt to derive source code of, modify, or create derivative works of the App, any updates or any part thereof (except to the extent any restriction is prohibited by law or may be permitted by the licensing terms of any open source components included in the App). Any attempt of the aforementioned actions is a violation of the rights of Fitco and its licensors.
2. DATA COLLECTION AND USE CONSENT. You agree that Fitco may collect and use certain information about you and the device with which you access the App in accordance with the terms of its Privacy Policy, which is incorporated herein by reference. This information includes but is not limited to technical information about your device, systems, software and peripherals as well as information about your use of the App, purchases made through the App, and information you provide to Fitco through the App.
3. THIRD PARTY MATERIALS AND SERVICES. By using the App, you may encounter or access certain goods or services provided by Fitco, its subsidiaries and affiliates, or third parties. Accessing, using or purchasing such goods or services may require payment of additional fees and agreeing to additional terms of use or purchase terms and conditions. Fitco is not responsible for any content, collection of information or for any goods and services on any third party site.
4. COMPLIANCE WITH RULES, APPLICABLE LAWS AND EXPORT. Your use of the App is subject to the applicable rules and regulations of Fitco, including those of its websites and programs accessible through the App, which are subject to change at any time. You must comply with all applicable laws regarding use of the App. You agree not to export or re-export the App to any country in violation of the export control laws of the United States of America which includes but it not limited to (a) any U.S. embargoed countries or (b) to anyone on the U.S. Treasury Department’s list of Specifically Designated Nationals or the U.S. Department of Commerce Denied Person’s or Entity List. By using the App, you represent and warrant that you are not located in any such country or on any such list. You also agree that you will not use this App for any purpose prohibited by United States law, including without limitation, the development, design, manufacture or production of nuclear, chemical or biological weapons.
5. TERMINATION. This license is effective until terminated by you or Fitco. If you fail to comply with any term(s) of this EULA, this license will terminate automatically without notice from Fitco. In such event, you must cease all use of the App and destroy all copies of the App. Fitco reserves the right to terminate this EULA for any reason and without any further notice to you.
6. COPYRIGHT. All title, including but not limited to copyrights, in and to the App and any copies thereof are owned by Fitco. All title and intellectual property rights in and to the content which may be accessed through use of the App is the property of the respective content owner and may be protected by applicable copyright or other intellectual property laws and treaties. This EULA grants you no rights to use such content. All rights not expressly granted are reserved by Fitco.
7. NO WARRANTIES. Fitco and the app store operator expressly disclaim any warranty for the App. The App is provided “As Is” and “AS AVAILABLE” without any express or implied warranty of any kind, including but not limited to any warranties of merchantability, noninfringement, or fitness of a particular purpose. Fitco does not warrant or assume responsibility for the accuracy or completeness of any information, text, graphics, links or other items contained within the App. no oral or written information or advice given by Fitco or its representatives shall create a warranty. Fitco makes no warranties respecting any harm that may be caused by the transmission of a computer virus, worm, time bomb, logic bomb, or other such computer program. Fitco further expressly disclaims any warranty or representation to you or to any third party. Additionally, Fitco makes no representation that the App is appropriate or available for use in any particular location or country outside of the United States and Canada. To the extent that you choose to access the App, you do so at your own initiative and are responsible for compliance with any applicable laws, including but not limited to applicable local laws. Fitco and its licensors, reserve the right to change, suspend, remove or disable access to the App or to third-parties at any time, without notice to you.
8. LIMITATION OF LIABILITY. IN NO EVENT SHALL FITCO, THE APP STORE OPERATOR, OR THEIR SUPPLIERS, INCLUDING ANY THIRD PARTY DATA PROVIDERS, BE LIABLE TO YOU OR ANY OTHER PARTY FOR ANY ACCIDENTS, PROPERTY DAMAGE, PERSONAL INJURY, DEATH, OR ANY COMPENSATORY, INDIRECT, INCIDENTAL, SPECIAL, OR CONSEQUENTIAL DAMAGES (INCLUDING, WITHOUT LIMITATION, INDIRECT, DIRECT, SPECIAL, PUNITIVE, OR EXEMPLARY DAMAGES FOR LOSS OF BUSINESS, LOSS OF PROFITS, BUSINESS INTERRUPTION, OR LOSS OF BUSINESS INFORMATION) ARISING OUT OF THE USE OF OR INABILITY TO USE THE APP AND ANY THIRD-PARTY GOODS, SERVICES, DATA OR CONTENT, EVEN IF FITCO HAS BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES. FITCO AND THE APP STORE OPERATOR SHALL HAVE NO LIABILITY WITH RESPECT TO THE CONTENT OF THE APP OR ANY PART THEREOF, INCLUDING BUT NOT LIMITED TO ERRORS OR OMISSIONS CONTAINED THEREIN, LIBEL, INFRINGEMENTS OF RIGHTS OF PUBLICITY, PRIVACY, TRADEMARK RIGHTS, BUSINESS INTERRUPTION, PERSONAL INJURY, LOSS OF PRIVACY, MORAL RIGHTS OR THE DISCLOSURE OF CONFIDENTIAL INFORMATION. SOME STATES AND COUNTRIES DO NOT ALLOW THE EXCLUSION OF INCIDENTAL OR CONSEQUENTIAL DAMAGES, SO THE ABOVE LIMITATIONS MAY NOT APPLY TO YOU.
9. THIRD PARTY BENEFICIARY. Each app store operator and their subsidiaries, are third party beneficiaries of this EULA, and upon your acceptance of this EULA, will have the right to enforce such EULA against you as a third party beneficiary thereof.
10. MISCELLANEOUS. You may contact Fitco at memberrelations@fitco.example for any customer service issues. This EULA and the use of the App shall be subject to and governed by the laws of Minnesota, excluding its conflicts of law rules. Your use of the App may also be subject to other local, state, national or international laws. Any disputes arising out of this EULA or the App shall be heard by the state or federal courts within the state of Minnesota and you hereby waive any right to a trial by jury. You are responsible for any applicable charges and fees associated with any data plan fees or charges of any kind that may be required by your carrier when accessing or using the App. You are also responsible for charges for any purchases made within the App and for compliance with any additional terms and conditions associated with the purchase of goods or services from Fitco or a third party using the App. Fitco may assign or transfer its rights and obligations under this EULA at any time. No delay or failure by Fitco to enforce any right or provision of this EULA shall be considered a waiver thereof. This EULA will bind and inure to the benefit of any permitted successors and permitted assigns of the parties. If any provision of the EULA is determined to be invalid, illegal or unenforceable, the remaining provisions of this EULA will remain in full force, if the essential provisions of this EULA for each party remain, valid, legal and enforceable. Fitco reserves the right to amend this EULA or the App at any time and without notice to you. If you do not agree to, or cannot comply with the EULA as amended, you must stop using the App. You will be deemed to have accepted the EULA as amended if you continue to use the App after any amendments have been made to the EULA.

";
        
        /// <summary>
        /// The ?? with an assignment builds the command only while the field is null, then returns
        /// the cached instance on every later read.
        /// </summary>
        public ICommand IAgreeCommand
        {
            get
            {
                // The second argument is the result of CanExecuteCommand(), taken at the moment
                // the command is first built.
                return _iAgreeCommand ?? (_iAgreeCommand = new AlbevanAsyncCommand(async () =>
                    {
                        // Approval is reported before navigating, so that call has already run
                        // even if the navigation after it fails. If ILoginDataManager is not
                        // registered, Mvx.Resolve throws and the navigation never happens.
                        Mvx.Resolve<ILoginDataManager>().LegalConsentApproved();
                        
                        // The login screen receives an empty UserName and PasswordChanged set to
                        // false; ConfigureAwait(false) has no effect on later code because nothing
                        // runs after this await.
                        await NavigationService.Navigate<LoginViewModel, LoginViewModel.Parameters>(new LoginViewModel.Parameters
                        {
                            UserName = string.Empty,
                            PasswordChanged = false
                        }).ConfigureAwait(false);
                    }, this.CanExecuteCommand()));
            }
        }

        /// <summary>
        /// Cached in _viewPrivacyPolicyCommand in the same way as IAgreeCommand.
        /// </summary>
        public ICommand ViewPrivacyPolicyCommand
        {
            get
            {
                return _viewPrivacyPolicyCommand ?? (_viewPrivacyPolicyCommand = new AlbevanAsyncCommand(async () =>
                    {
                        // Navigates without parameters; ConfigureAwait(false) lets the command's
                        // task finish off the UI thread.
                        await NavigationService.Navigate<PrivacyPolicyViewModel>().ConfigureAwait(false);
                    }, this.CanExecuteCommand()));
            }
        }

        /// <summary>
        /// The expression body creates a new command on every read, so, unlike the two cached
        /// commands, a view that reads this property twice gets two different instances.
        /// </summary>
        public ICommand ViewLicenceAgreementCommand => new AlbevanAsyncCommand(async () =>
        {
            // Navigates without parameters, like the privacy policy command.
            await NavigationService.Navigate<LicenceAgreementViewModel>().ConfigureAwait(false);
        }, this.CanExecuteCommand());

        #endregion
    }
}
