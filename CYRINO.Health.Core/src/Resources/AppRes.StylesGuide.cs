/*
 * Defines named XStyle values that GetStyle can reach by reflection, each with one of three
 * lifetimes. Some getters build a new XStyle on every read, so a caller can change its copy
 * without affecting anyone else. The accordion and expanded-sub-item getters build one on first
 * read and keep it in a private field. The get-only auto-properties are built once when StyleGuide
 * is initialized and capture AppRes.Platform and ColorSettings at that moment. Both must be
 * settled before StyleGuide is first touched, because these stored values never follow later
 * changes.
 */
namespace CYRINO.Health.Core.Resources
{
    public static partial class AppRes
    {
        public static class StyleGuide
        {
            /// <summary>
            /// Backing fields for the lazily built styles. Each stays null until its getter first
            /// runs, then every later reader shares it.
            /// </summary>
            private static XStyle _accordionCollapsedStyle;
            private static XStyle _accordionExpandedStyle;
            private static XStyle _expandedSubItemStyle;

            /// <summary>
            /// Built fresh on each read, so a caller that changes the result affects only its own
            /// copy; the other getters without a backing field work the same way.
            /// </summary>
            public static XStyle ActionBar_MessageCount
            {
                get
                {
                    return new XStyle
                    {
                        Background = ColorGuide.NotificationBg,
                        Background_Pressed = ColorGuide.NotificationBg,
                        Background_Disabled = ColorGuide.NotificationBg,

                        Text = ColorGuide.White,
                        Text_Pressed = ColorGuide.White,
                        Text_Disabled = ColorGuide.White,

                        Font = FontType.System_Bold,
                        BorderRadius = 8,
                        Size = 12,
                    };
                }
            }

            public static XStyle BadgeLabelStyle
            {
                get
                {
                    return new XStyle
                    {
                        Background = ColorGuide.Transparent,
                        Background_Pressed = ColorGuide.Transparent,
                        Background_Disabled = ColorGuide.Transparent,

                        Text = ColorGuide.White,
                        Text_Pressed = ColorGuide.White,
                        Text_Disabled = ColorGuide.White,

                        Font = FontType.System_Regular,
                        Size = 16,
                    };
                }
            }

            public static XStyle MoreItemTextLabelStyle
            {
                get
                {
                    return new XStyle
                    {
                        Background = ColorGuide.Transparent,
                        Background_Pressed = ColorGuide.Transparent,
                        Background_Disabled = ColorGuide.Transparent,

                        Text = ColorGuide.Gray4,
                        Text_Pressed = ColorGuide.Gray4,
                        Text_Disabled = ColorGuide.Gray4,

                        Font = FontType.System_Regular,
                        Size = 17,
                    };
                }
            }
            /// <summary>
            /// Unlike the per-read styles, this instance is shared, so changing it changes it for
            /// every later reader.
            /// </summary>
            public static XStyle AccordionCollapsedStyle
            {
                get
                {
                    // The ?? returns the cached field when it is set. Otherwise the assignment in
                    // parentheses stores the new style and also yields it, so construction happens
                    // only on the read that finds the field null.
                    return _accordionCollapsedStyle ?? (_accordionCollapsedStyle = new XStyle
                    {
                        Background = ColorGuide.White,
                        Background_Disabled = ColorGuide.White,
                        Background_Pressed = ColorGuide.Gray10,
                        Background_Focused = ColorGuide.Gray10,

                        Text = ColorGuide.Gray4,
                        Text_Pressed = ColorGuide.Gray4,
                        Text_Disabled = ColorGuide.Gray4,
                        Text_Focused = ColorGuide.Gray4,

                        Font = FontType.System_Regular,
                        Size = 17,
                    });
                }
            }

            /// <summary>
            /// Inverse of the collapsed style: green background with white text, darkening to
            /// GreenDark when pressed or focused.
            /// </summary>
            public static XStyle AccordionExpandedStyle
            {
                get
                {
                    return _accordionExpandedStyle ?? (_accordionExpandedStyle = new XStyle
                    {
                        Background = ColorGuide.Green,
                        Background_Disabled = ColorGuide.Green,
                        Background_Pressed = ColorGuide.GreenDark,
                        Background_Focused = ColorGuide.GreenDark,

                        Text = ColorGuide.White,
                        Text_Pressed = ColorGuide.White,
                        Text_Disabled = ColorGuide.White,
                        Text_Focused = ColorGuide.White,

                        Font = FontType.System_Regular,
                        Size = 17,
                    });
                }
            }

            public static XStyle ExpandedSubItemStyle
            {
                get
                {
                    // PlatformValue runs when this getter first builds the style, so the Platform
                    // in effect at that first read fixes the pressed background: Transparent on
                    // iOS, Gray10 otherwise.
                    return _expandedSubItemStyle ?? (_expandedSubItemStyle = new XStyle
                    {
                        Background = ColorGuide.White,
                        Background_Disabled = ColorGuide.White,
                        Background_Pressed = PlatformValue(ColorGuide.Transparent, ColorGuide.Gray10),

                        Text = ColorGuide.Green,
                        Text_Pressed = ColorGuide.Green,
                        Text_Disabled = ColorGuide.GrayActionDisabled,

                        Font = FontType.System_Regular,
                        Size = 14,
                        LetterSpacing = 0.2f
                    });
                }
            }

            public static XStyle TabPageButtonStyle
            {
                get
                {
                    return new XStyle
                    {
                        Background = ColorGuide.Transparent,
                        Background_Pressed = ColorGuide.Transparent,
                        Background_Disabled = ColorGuide.Transparent,

                        Text = ColorGuide.Green,
                        Text_Pressed = ColorGuide.GreenDark,
                        Text_Disabled = ColorGuide.Green,

                        Font = FontType.System_Regular,
                        Size = 14,
                    };
                }
            }

            /// <summary>
            /// Sets the same values, field for field, as TabPageButtonStyle, so the two look alike
            /// unless a caller changes its copy.
            /// </summary>
            public static XStyle TabPageButtonSelectedStyle
            {
                get
                {
                    return new XStyle
                    {
                        Background = ColorGuide.Transparent,
                        Background_Pressed = ColorGuide.Transparent,
                        Background_Disabled = ColorGuide.Transparent,

                        Text = ColorGuide.Green,
                        Text_Pressed = ColorGuide.GreenDark,
                        Text_Disabled = ColorGuide.Green,

                        Font = FontType.System_Regular,
                        Size = 14,
                    };
                }
            }

            /// <summary>
            /// This initializer runs once during StyleGuide's type initialization and stores the
            /// ColorSettings colors returned at that moment. When disabled, the button falls back
            /// to Gray11 with white text.
            /// </summary>
            public static XStyle PrimaryButtonStyle { get; } = new XStyle
            {
                Background = ColorSettings.PrimaryColor,
                Background_Disabled = ColorGuide.Gray11,
                Background_Pressed = ColorSettings.PrimaryPressedColor,
                Background_Focused = ColorSettings.PrimaryPressedColor,
                BorderRadius = 3,
                BorderWidth = 0,

                Text = ColorGuide.White,
                Text_Pressed = ColorGuide.White,
                Text_Disabled = ColorGuide.White,
                Text_Focused = ColorGuide.White,

                Font = FontType.System_Regular,
                Size = 16,
                LetterSpacing = 0.6f
            };
            /// <summary>
            /// Differs from PrimaryButtonStyle by keeping PrimaryColor as the disabled background
            /// and by not setting BorderWidth. A disabled loading button therefore still shows the
            /// primary color instead of gray.
            /// </summary>
            public static XStyle LoadingButtonStyle { get; } = new XStyle
            {
                Background = ColorSettings.PrimaryColor,
                Background_Disabled = ColorSettings.PrimaryColor,
                Background_Pressed = ColorSettings.PrimaryPressedColor,
                Background_Focused = ColorSettings.PrimaryPressedColor,

                Text = ColorGuide.White,
                Text_Pressed = ColorGuide.White,
                Text_Disabled = ColorGuide.White,
                Text_Focused = ColorGuide.White,

                Font = FontType.System_Regular,
                Size = 16,
                LetterSpacing = 0.6f,
                BorderRadius = 3
            };

            /// <summary>
            /// Outlined button: white background with a border of width 2, and text and border in
            /// the primary color. The three PlatformValue calls are fixed at type initialization.
            /// On iOS the pressed, disabled and focused backgrounds are Transparent; elsewhere they
            /// are Gray9, Gray12 and Gray7. On every platform the border and text colors carry the
            /// state change.
            /// </summary>
            public static XStyle SecondaryButtonStyle { get; } = new XStyle
            {
                Text = ColorSettings.PrimaryColor,
                Text_Pressed = ColorSettings.PrimaryPressedColor,
                Text_Disabled = ColorGuide.Gray7,
                Text_Focused = ColorSettings.PrimaryPressedColor,

                Background = ColorGuide.White,
                Background_Pressed = PlatformValue(ColorGuide.Transparent, ColorGuide.Gray9),
                Background_Disabled = PlatformValue(ColorGuide.Transparent, ColorGuide.Gray12),
                Background_Focused = PlatformValue(ColorGuide.Transparent, ColorGuide.Gray7),

                Size = 16,
                Font = FontType.System_Regular,

                BorderWidth = 2,
                BorderColor = ColorSettings.PrimaryColor,
                BorderColor_Disabled = ColorGuide.Gray10,
                BorderColor_Pressed = ColorSettings.PrimaryPressedColor,
                BorderColor_Focused = ColorSettings.PrimaryPressedColor,
                BorderRadius = 3,

                LetterSpacing = 0.6f
            };

            public static XStyle SingleLineTextItemStyle { get; } = new XStyle
            {
                Text = ColorGuide.Gray4,
                Text_Pressed = ColorGuide.Gray4,
                Text_Disabled = ColorGuide.Gray4,

                Background = ColorGuide.Transparent,
                Background_Pressed = ColorGuide.Transparent,
                Background_Disabled = ColorGuide.Transparent,

                Size = 17,
                Font = FontType.System_Regular
            };

            /// <summary>
            /// Both PlatformValue arguments are Gray10, so the pressed background is Gray10 on
            /// every platform. Only backgrounds are set, and the text and font fields keep XStyle's
            /// defaults.
            /// </summary>
            public static XStyle SingleLineLayoutItemStyle { get; } = new XStyle
            {
                Background = ColorGuide.White,
                Background_Pressed = PlatformValue(ColorGuide.Gray10, ColorGuide.Gray10),
                Background_Disabled = ColorGuide.White
            };

            /// <summary>
            /// Sets no disabled colors, only the normal, pressed and focused text and the normal
            /// and pressed background.
            /// </summary>
            public static XStyle SubMenuLabelStyle { get; } = new XStyle
            {
                Font = FontType.RobotoSlab_Light,
                Size = 12,

                Text = ColorGuide.Gray5,
                Text_Pressed = ColorGuide.Gray5,
                Text_Focused = ColorGuide.Gray5,

                Background = ColorGuide.Gray12,
                Background_Pressed = ColorGuide.Gray12
            };

            /// <summary>
            /// At 21, this is the largest font size defined in StyleGuide.
            /// </summary>
            public static XStyle DrawerMemberNameStyle { get; } = new XStyle
            {
                Background = ColorGuide.Transparent,
                Background_Pressed = ColorGuide.Transparent,
                Background_Disabled = ColorGuide.Transparent,

                Text = ColorGuide.Gray4,
                Text_Pressed = ColorGuide.Gray4,
                Text_Disabled = ColorGuide.Gray4,
                Font = FontType.RobotoSlab_Light,
                Size = 21,
            };

            public static XStyle DrawerHealthProfileStyle { get; } = new XStyle
            {
                Background = ColorGuide.Transparent,
                Background_Pressed = ColorGuide.Transparent,
                Background_Disabled = ColorGuide.Transparent,

                Text = ColorGuide.Green,
                Text_Pressed = ColorGuide.Green,
                Text_Disabled = ColorGuide.Green,
                Font = FontType.System_Regular,
                Size = 14,
            };

            public static XStyle DrawerItemLabelStyle { get; } = new XStyle
            {
                Background = ColorGuide.Transparent,
                Background_Pressed = ColorGuide.Transparent,
                Background_Disabled = ColorGuide.Transparent,

                Text = ColorGuide.Gray4,
                Text_Pressed = ColorGuide.Gray4,
                Text_Disabled = ColorGuide.Gray4,
                Font = FontType.System_Regular,
                Size = 14,
            };

            /// <summary>
            /// Sets only backgrounds; pressing switches the background from White to Gray12.
            /// </summary>
            public static XStyle DrawerItemLayoutStyle { get; } = new XStyle
            {
                Background = ColorGuide.White,
                Background_Pressed = ColorGuide.Gray12,
                Background_Disabled = ColorGuide.White,
            };

            /// <summary>
            /// White2 in every state, so the header does not change when pressed.
            /// </summary>
            public static XStyle DrawerHeaderLayoutStyle { get; } = new XStyle
            {
                Background = ColorGuide.White2,
                Background_Pressed = ColorGuide.White2,
                Background_Disabled = ColorGuide.White2,
            };

        }
    }
}
