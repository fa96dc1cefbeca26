namespace TerminalRenkBeden.Enums
{
    /// <summary>
    /// State of a shipment slip line (sevkiyatfiskalemleri.durum). The listing SQL reads 0 and 1 as
    /// PLANLANDI, 2 as SEVKEDILDI, 3 as TESLIMEDILDI and 4 as MAGAZA TESLIM.
    /// </summary>
    public enum SevkFisDurumu
    {
        /// <summary>
        /// Delivered to the customer with a waybill. It reads as TESLIMEDILDI, so the line leaves
        /// the planned list.
        /// </summary>
        IRSALIYE = 3
    }
}
