using System.IO;

namespace TerminalRenkBeden.Helpers
{
    /// <summary>
    /// Identity of the device the program runs on.
    /// </summary>
    public static class Device
    {
        private const string MachineIdFile = "/etc/machine-id";

        /// <summary>
        /// A stable id of this machine, read from the system's machine id. Throws
        /// DeviceIdException when the machine has none.
        /// </summary>
        public static string GetDeviceID()
        {
            string id = File.Exists(MachineIdFile) ? File.ReadAllText(MachineIdFile).Trim() : "";
            if (id.Length == 0)
                throw new DeviceIdException("Cihaz kimliği okunamadı!");
            return id;
        }
    }
}
