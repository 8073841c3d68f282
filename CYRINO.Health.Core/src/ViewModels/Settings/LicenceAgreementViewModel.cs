/*
 * A static licence screen. The view model supplies a fixed title, the full agreement text as one
 * string, and the style used to draw that text. The constructor copies the title into the display
 * and analytics titles and nothing changes afterwards, so no property here raises change
 * notification.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Settings
{
    /// <summary>
    /// Derives from the non-generic AlbevanViewModel, so it takes no navigation parameter.
    /// </summary>
    public class LicenceAgreementViewModel : AlbevanViewModel
    {
        /// <summary>
        /// LicenceAgreementTitle can be read here because it returns a literal and needs no other
        /// state set first.
        /// </summary>
        public LicenceAgreementViewModel() : base()
        {
            // Analytics and display use the same string, so renaming the screen needs a change to
            // LicenceAgreementTitle only.
            AnalyticsTitle = LicenceAgreementTitle;
            DisplayTitle = LicenceAgreementTitle;
        }

        /// <summary>
        /// Expression-bodied with no setter, so every read returns the same literal.
        /// </summary>
        public string LicenceAgreementTitle => "License Agreement";

        /// <summary>
        /// Every piece is a literal, so the + joins form a single compile-time constant and cost
        /// nothing on each read. Line breaks come only from the explicit \n. A single \n ends a
        /// paragraph, and a \n followed by another "\n" piece leaves a blank line. Those blank
        /// lines separate the two opening paragraphs from each other and from the numbered list.
        /// The nine numbered sections each end in one \n, so they sit on consecutive lines, each
        /// indented by four spaces and with extra spaces after the number. The last section has no
        /// trailing \n. Some piece boundaries fall inside a word or just before a space, as with
        /// TER followed by MS. When editing, keep the pieces joined exactly, or the shown text
        /// gains or loses characters.
        /// </summary>
        public string LicenceAgreementText => "END-USER LICENSE AGREEMENT FOR the Northwind LTConnect Mobile Application (App). PLEASE READ THE TERMS AND CONDITIONS OF THIS LICENSE AGREEMENT CAREFULLY: Northwind Wellness Group, Inc.’s End-User License Agreement (EULA) is a legal agreement between you and Northwind Wellness Group, Inc. (Northwind) for the App, including any associated software components. The App is protected by copyright laws and international copyright treaties, as well as other intellectual property laws and treaties. The App is licensed, not sold.  Northwind reserves all rights not expressly granted to you herein.\n" +
                                                    "\n" +
                                                    "    THIS AGREEMENT CONTAINS WARRANTY AND LIABILITY DISCLAIMERS THAT MAY AFFECT YOUR LEGAL RIGHTS. BY INSTALLING, COPYING, OR OTHERWISE USING THE APP, YOU AGREE TO BE BOUND BY THE TER" +
                                                    "MS OF THIS EULA. THIS EULA REPRESENTS THE ENTIRE AGREEMENT CONCERNING THE APP BETWEEN YOU AND NORTHWIND, AND IT SUPERSEDES ANY PRIOR PROPOSAL, REPRESENTATION, OR UNDERSTANDING" +
                                                    " BETWEEN THE PARTIES. IF YOU DO NOT AGREE TO THE TERMS OF THIS EULA, DO NOT INSTALL OR USE THE APP.\n" +
                                                    "\n" +
                                                    "    1.     GRANT OF LICENSE. Northwind hereby agrees to license the App to you on a non-exclusive and non-transferable basis and in accordance with the terms of use set forth herein and in the App.  You may not rent, lease, lend, sell, redistribute or sublicense the App.  You may not copy (except as permitted herein), decompile, reverse engineer, disassemble, attempt to derive source code of, modify, or create derivative works of the App, any updates, or any part thereof (except to the extent any restriction is prohibited by law or may be permitted by the licensing terms of any open source components included in the App). Any attempt of the aforementioned actions is a violation of the rights of Northwind and its licensors.\n" +
                                                    "    2.     DATA COLLECTION AND USE CONSENT.   You agree that Northwind may collect and use certain information about you and the device with which you access the App, including but not limited to technical information about your device, systems, software and peripherals as well as information about your use of the App and the purchases made through the App.\n" +
                                                    "    3.     THIRD PARTY MATERIALS AND SERVICES. By using the App you may encounter or access certain goods or services provided by Northwind or third parties.  Accessing, using or purchasing such goods or services may require payment of additional fees and agreeing to additional terms of use or purchase terms and conditions.  Northwind is not responsible for any content on any third party site or for any third party goods and services.\n" +
                                                    "    4.     COMPLIANCE WITH RULES, APPLICABLE LAWS AND EXPORT. Your use of the App is subject to the terms and conditions of Northwind and the Member Advantage program, which are subject to change at any time. You must comply with all applicable laws regarding use of the App. You agree not to export or re-export the App to any country in violation of the export control laws of the United States of America.\n" +
                                                    "    5.     TERMINATION . This license is effective until terminated by you or Northwind. Without prejudice to any other rights, Northwind may terminate this EULA if you fail to comply with the terms and conditions of this EULA. In such event, you must destroy all copies of the App in your possession.  Northwind reserves the right to terminate this EULA for any reason and without any further notice to you.\n" +
                                                    "    6.     COPYRIGHT. All title, including but not limited to copyrights, in and to the App and any copies thereof are owned by Northwind. All title and intellectual property rights in and to the content which may be accessed through use of the App is the property of the respective content owner and may be protected by applicable copyright or other intellectual property laws and treaties. This EULA grants you no rights to use such content. All rights not expressly granted are reserved by Northwind.\n" +
                                                    "    7.     NO WARRANTIES. Northwind expressly disclaims any warranty for the App. The App is provided 'As Is' without any express or implied warranty of any kind, including but not limited to any warranties of merchantability, noninfringement, or fitness of a particular purpose. Northwind does not warrant or assume responsibility for the accuracy or completeness of any information, text, graphics, links or other items contained within the App. Northwind makes no warranties respecting any harm that may be caused by the transmission of a computer virus, worm, time bomb, logic bomb, or other such computer program. Northwind further expressly disclaims any warranty or representation to you or to any third party.\n" +
                                                    "    8.     LIMITATION OF LIABILITY. IN NO EVENT SHALL NORTHWIND OR ITS SUPPLIERS, INCLUDING ANY THIRD PARTY DATA PROVIDERS, BE LIABLE TO YOU OR ANY OTHER PARTY FOR ANY ACCIDENTS, PROPERTY DAMAGE, PERSONAL INJURY, DEATH, OR ANY COMPENSATORY, INDIRECT, INCIDENTAL, SPECIAL, OR CONSEQUENTIAL DAMAGES (INCLUDING, WITHOUT LIMITATION, INDIRECT, DIRECT, SPECIAL, PUNITIVE, OR EXEMPLARY DAMAGES FOR LOSS OF BUSINESS, LOSS OF PROFITS, BUSINESS INTERRUPTION, OR LOSS OF BUSINESS INFORMATION) ARISING OUT OF THE USE OF OR INABILITY TO USE THE APP AND ANY THIRD-PARTY GOODS, SERVICES, DATA OR CONTENT, EVEN IF NORTHWIND HAS BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES. NORTHWIND SHALL HAVE NO LIABILITY WITH RESPECT TO THE CONTENT OF THE APP OR ANY PART THEREOF, INCLUDING BUT NOT LIMITED TO ERRORS OR OMISSIONS CONTAINED THEREIN, LIBEL, INFRINGEMENTS OF RIGHTS OF PUBLICITY, PRIVACY, TRADEMARK RIGHTS, BUSINESS INTERRUPTION, PERSONAL INJURY, LOSS OF PRIVACY, MORAL RIGHTS OR THE DISCLOSURE OF CONFIDENTIAL INFORMATION. SOME STATES AND COUNTRIES DO NOT ALLOW THE EXCLUSION OF INCIDENTAL OR CONSEQUENTIAL DAMAGES, SO THE ABOVE LIMITATIONS MAY NOT APPLY TO YOU.\n" +
                                                    "    9.     Miscellaneous. This EULA and the use of the App shall be subject to and governed by the laws of Minnesota, excluding its conflicts of law rules. Your use of the App may also be subject to other local, state, national, or international laws. Any disputes arising out of this EULA or the App shall be heard by the state or federal courts within the state of Minnesota and you hereby waive any right to a trial by jury. You are responsible for any applicable charges and fees associated with any data plan fees or charges of any kind that may be required by your carrier when accessing or using the App.  You are also responsible for charges for any purchases made within the App and for compliance with any additional terms and conditions associated with the purchase of goods or services from Northwind or a third party using the App. No delay or failure by Northwind to enforce any right or provision of this EULA shall be considered a waiver thereof.  This EULA will bind and inure to the benefit of any permitted successors and permitted assigns of the parties.  If any provision of the EULA is determined to be invalid, illegal or unenforceable, the remaining provisions of this EULA will remain in full force, if the essential provisions of this EULA for each party remain, valid, legal, and enforceable.  Northwind reserves the right to amend this EULA or the App at any time and without notice to you.  If you do not agree to, or cannot comply with the EULA as amended, you must stop using the App.  You will be deemed not have accepted the EULA as amended if you continue to use the App after any amendments have been made to the EULA.";

        /// <summary>
        /// Built once per instance. White background and Gray5 text in normal, pressed and disabled
        /// states alike, so the text block looks the same in any state the view reports. Size 14
        /// with line height 21 and slight letter spacing sets the look of the long body text.
        /// </summary>
        public XStyle TextStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,

            Text = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,

            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f,
        };
    }
}
