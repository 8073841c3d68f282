/*
 * Keeps a registry of named XStyle objects and resolves a style name to an instance. Registered
 * entries are checked first, then public properties of Styles and StyleGuide found by reflection.
 * The static constructor creates the registry before Init builds the six style properties below,
 * so Register and GetStyle both work from the first use. CalculateClickableColor derives a
 * pressed-state color by arithmetic on a color's components.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Platform;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Resources
{
    public static partial class AppRes
    {
        public static class Styles
        {
            /// <summary>
            /// This property is private, so the reflection lookup in GetStyle never returns it. Its
            /// keys use the default ordinal, case-sensitive string comparison.
            /// </summary>
            private static Dictionary<string, XStyle> _styles { get; }

            /// <summary>
            /// The first registration of a name wins, and later calls with that name are ignored
            /// without error. A null name makes the dictionary throw.
            /// </summary>
            public static void Register(string styleName, XStyle style)
            {
                if (!_styles.ContainsKey(styleName))
                {
                    _styles.Add(styleName, style);
                }
            }

            static Styles()
            {
                _styles = new Dictionary<string, XStyle>();
                Init();
            }

            /// <summary>
            /// Returns null for an empty name or when nothing matches. Reflected results are not
            /// added to _styles, so each call repeats the lookup. A StyleGuide getter that builds a
            /// new XStyle yields a fresh object every time.
            /// </summary>
            public static XStyle GetStyle(string styleName)
            {
                XStyle s = null;
                if (styleName.IsEmpty())
                {
                    return null;
                }
                if (_styles.ContainsKey(styleName))
                {
                    s = _styles[styleName];
                }
                else
                {
                    List<Type> stylesTypes = new List<Type>();
                    stylesTypes.Add(typeof(Styles));
                    stylesTypes.Add(typeof(StyleGuide));

                    foreach (Type type in stylesTypes)
                    {
                        // GetProperty matches public properties by exact, case-sensitive name, and
                        // a match whose value is not an XStyle makes the cast throw. Styles is
                        // searched before StyleGuide, so a name defined in both resolves to the
                        // Styles one.
                        PropertyInfo pInfo =  type.GetProperty(styleName);
                        if (pInfo != null)
                        {
                            s = (XStyle)pInfo.GetValue(null, null);
                            return s;
                        }
                    }
                    
                }

                return s;
            }


            /// <summary>
            /// Calling this again replaces the six properties with new instances. Styles already
            /// registered or held by callers keep the old ones.
            /// </summary>
            public static void Init()
            {
                InitStyleGuideStyles();
            }

            /// <summary>
            /// Pure white (255, 255, 255) gets its own rule: each component times 1.5, truncated,
            /// mod 256, so 255 becomes 382 and then 126. Every other color doubles each component
            /// mod 256, so Green (83, 131, 27) becomes (166, 6, 54), and any component of 128 or
            /// more wraps. The fourth component passes through unchanged.
            /// </summary>
            public static XColor CalculateClickableColor(XColor color)
            {
                try {
                    if (color.Blue == 255 && color.Red == 255 && color.Green == 255)
                        return new XColor((int) (color.Red*1.5)%256,
                            (int) (color.Green*1.5)%256,
                            (int) (color.Blue*1.5)%256,
                            color.Alpha);

                    return new XColor((color.Red*2)%256,
                        (color.Green*2)%256,
                        (color.Blue*2)%256,
                        color.Alpha);
                }
                catch(Exception)
                {
                    throw;
                }
            }

            #region STYLE GUIDE STYLES

            public static XStyle Body1Mid { get; set; }

            public static XStyle Body2 { get; set; }

            public static XStyle Caption1 { get; set; }

            public static XStyle Caption2 { get; set; }



            public static XStyle DefaultButton { get; set; }



            public static XStyle BottomBarButton { get; set; }

            /// <summary>
            /// The body and caption styles use one text color and a transparent background in all
            /// three states, so they look the same when pressed or disabled. Only DefaultButton and
            /// BottomBarButton vary by state.
            /// </summary>
            private static void InitStyleGuideStyles()
            {
                
                Body1Mid = new XStyle
                {
                    Text = ColorGuide.Gray5,
                    Text_Pressed = ColorGuide.Gray5,
                    Text_Disabled = ColorGuide.Gray5,

                    Background = ColorGuide.Transparent,
                    Background_Pressed = ColorGuide.Transparent,
                    Background_Disabled = ColorGuide.Transparent,

                    Font = FontType.System_Regular,
                    Size = 14
                };

                Body2 = new XStyle
                {
                    Text = ColorGuide.Gray4,
                    Text_Pressed = ColorGuide.Gray4,
                    Text_Disabled = ColorGuide.Gray4,

                    Background = ColorGuide.Transparent,
                    Background_Pressed = ColorGuide.Transparent,
                    Background_Disabled = ColorGuide.Transparent,

                    Font = FontType.System_Bold,
                    Size = 14
                };

                Caption1 = new XStyle
                {
                    Text = ColorGuide.Gray5,
                    Text_Pressed = ColorGuide.Gray5,
                    Text_Disabled = ColorGuide.Gray5,

                    Background = ColorGuide.Transparent,
                    Background_Pressed = ColorGuide.Transparent,
                    Background_Disabled = ColorGuide.Transparent,

                    Font = FontType.RobotoSlab_Light,
                    Size = 12
                };

                Caption2 = new XStyle
                {
                    Text = ColorGuide.Gray5,
                    Text_Pressed = ColorGuide.Gray5,
                    Text_Disabled = ColorGuide.Gray5,

                    Background = ColorGuide.Transparent,
                    Background_Pressed = ColorGuide.Transparent,
                    Background_Disabled = ColorGuide.Transparent,

                    Font = FontType.System_Regular,
                    Size = 12
                };

                DefaultButton = new XStyle
                {
                    Text = ColorGuide.Green,
                    Text_Pressed = ColorGuide.GreenDark,
                    Text_Disabled = ColorGuide.Gray7,

                    Background = ColorGuide.White,
                    Background_Pressed = ColorGuide.Gray10,
                    Background_Disabled = ColorGuide.White,

                    Font = FontType.System_Regular,
                    Size = 14
                };

                // Unlike the others, this style sets the border fields explicitly: zero radius,
                // zero width and transparent in every state.
                BottomBarButton = new XStyle
                {
                    Font = FontType.System_Regular,
                    Size = 14,
                    
                    Background = ColorGuide.Gray11,
                    Background_Pressed = ColorGuide.Gray9,
                    Background_Disabled = ColorGuide.Gray11,

                    Text = ColorGuide.Gray5,
                    Text_Pressed = ColorGuide.Gray5,
                    Text_Disabled = ColorGuide.Gray9,

                    BorderRadius = 0,
                    BorderWidth = 0,
                    BorderColor = ColorGuide.Transparent,
                    BorderColor_Pressed = ColorGuide.Transparent,
                    BorderColor_Disabled = ColorGuide.Transparent
                };

               
                
            }
           
            #endregion
        }
    }
}
