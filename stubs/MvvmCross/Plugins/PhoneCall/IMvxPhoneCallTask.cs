// Stands in for MvvmCross.Plugins.PhoneCall.IMvxPhoneCallTask: asks the platform to dial a number.
namespace MvvmCross.Plugins.PhoneCall
{
    public interface IMvxPhoneCallTask
    {
        void MakePhoneCall(string name, string number);
    }
}
