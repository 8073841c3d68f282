// Stands in for the boxed Java values Java.Lang.Boolean, Integer, Long, Double, Float and String.
namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        public Boolean(bool value) : base(value) { }
    }

    public sealed class Integer : Object
    {
        public Integer(int value) : base(value) { }
        public int IntValue() => (int)Value;
    }

    public sealed class Long : Object
    {
        public Long(long value) : base(value) { }
    }

    public sealed class Double : Object
    {
        public Double(double value) : base(value) { }
    }

    public sealed class Float : Object
    {
        public Float(float value) : base(value) { }
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) : base(value) { }
        public int Length() => ((string)Value).Length;
    }
}
