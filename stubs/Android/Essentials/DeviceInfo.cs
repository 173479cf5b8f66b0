// Stand-in for Xamarin.Essentials.DeviceInfo: the plain facts of the stand-in device.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        /// <summary>
        /// Fixed here, unlike Xamarin.Essentials, which reads the device's manufacturer.
        /// </summary>
        public static string Manufacturer => "Stand-in";

        public static string Name => Environment.MachineName;

        public static string Model => "VTP Device";

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        public static string VersionString => "13";
    }

    public readonly struct DeviceIdiom
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            _name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => _name;
    }
}
