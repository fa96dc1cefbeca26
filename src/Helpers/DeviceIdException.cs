using System;

namespace TerminalRenkBeden.Helpers
{
    /// <summary>
    /// DeviceId algoritması ile ilgili isitsnai durumlar
    /// <seealso cref="DeviceId.Builder"/>
    /// </summary>
    public sealed class DeviceIdException : Exception
    {
        /// <summary>
        /// Hata mesajı olmadan DeviceIdException sınıfından yeni bir örneği başlatır.
        /// </summary>
        public DeviceIdException()
        {
        }
        /// <summary>
        /// Belirtilen hata mesajı ile DeviceIdException sınıfından yeni bir örneği başlatır.
        /// </summary>
        ///<param name="message">Hata mesajı</param>
        public DeviceIdException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Belirtilen hata mesajı ve içsel istisna ile DeviceIdException sınıfınından yeni bir örneği başlatır.
        /// </summary>
        ///<param name="message">Hata mesajı</param>
        ///<param name="innerException">Bu istisna içindeki istisna veya null</param>
        public DeviceIdException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
