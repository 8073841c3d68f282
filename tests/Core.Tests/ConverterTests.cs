/*
 * Checks the display value converters: phone formatting and its reverse, seconds to clock text,
 * format strings, enum display names and string resources. It also checks two Newtonsoft.Json
 * converters that shape the wire format. The resource check needs AppRes.Strings.Init before its
 * lookup.
 */
using System.Collections.Generic;
using System.Globalization;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Converters;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using Newtonsoft.Json;
using Xunit;

namespace Core.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Tags accepts either a single string or an array.
        /// </summary>
        class Shape
        {
            [JsonConverter(typeof(SingleOrArrayConverter<string>))]
            public List<string> Tags { get; set; }
        }

        /// <summary>
        /// Null properties are left out, while JsonProperty names still apply.
        /// </summary>
        [JsonConverter(typeof(SkipNullPropertyConverter))]
        class Patch
        {
            [JsonProperty("first_name")] public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        [Fact]
        public void ValueConvertersFormatForDisplay()
        {
            var phone = new PhoneNumberValueConverter();
            Assert.Equal("555", phone.Convert("555", null, null, CultureInfo.InvariantCulture));
            // Seven digits get a dash and ten get area-code brackets, while three are passed
            // through; spaces and dots are not kept.
            Assert.Equal("555-1234", phone.Convert("555 1234", null, null, CultureInfo.InvariantCulture));
            Assert.Equal("(555) 123-4567", phone.Convert("555.123.4567", null, null, CultureInfo.InvariantCulture));
            // ConvertBack keeps only the digits.
            Assert.Equal("5551234567", phone.ConvertBack("(555) 123-4567", null, null, CultureInfo.InvariantCulture));

            var time = new IntToTimeConverter();
            // 125 s is 2 min 5 s; 3725 s is 1 h 2 min 5 s, which adds an hour field.
            Assert.Equal("02:05", time.Convert(125, null, null, CultureInfo.InvariantCulture));
            Assert.Equal("01:02:05", time.Convert(3725, null, null, CultureInfo.InvariantCulture));

            Assert.Equal("007", new StringFormatValueConverter().Convert(7, null, "D3", CultureInfo.InvariantCulture));
            // LtBucks has a display name that differs from its member name, while Login does not.
            Assert.Equal("LTBucks", EnumDisplayNameValueConverter.GetEnumDisplayName(WebAppResolverType.LtBucks));
            Assert.Equal("Login", EnumDisplayNameValueConverter.GetEnumDisplayName(WebAppResolverType.Login));

            AppRes.Strings.Init();
            // The AllCaps parameter upper-cases the looked-up string.
            Assert.Equal("END WORKOUT", new StringResourceConverter().Convert(nameof(AppRes.Strings.EndWorkout), null, "AllCaps", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void JsonConvertersReadAndWriteTheWireShapes()
        {
            Assert.Equal(new[] { "a" }, JsonConvert.DeserializeObject<Shape>("{\"Tags\":\"a\"}").Tags);
            Assert.Equal(new[] { "a", "b" }, JsonConvert.DeserializeObject<Shape>("{\"Tags\":[\"a\",\"b\"]}").Tags);
            Assert.Equal("{\"first_name\":\"Ann\"}", JsonConvert.SerializeObject(new Patch { FirstName = "Ann" }));
        }
    }
}
