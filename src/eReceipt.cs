/*
 * Holds one receipt's number and time, fixed at construction, plus a buyer VAT number and random
 * key that callers may set later.
 */
using System;

namespace LOGOToolKit
{
    class eReceipt
    {
        private string _ReceiptNo = "";
        private DateTime _ReceiptTime;

        public eReceipt(string ReceiptNo, DateTime ReceiptTime)
        {
            // Hyphens are removed first: "AB-12345678" becomes "AB12345678", which has 10
            // characters and is kept; any other length leaves ReceiptNo empty.
            ReceiptNo = ReceiptNo.Replace("-", "");
            if (ReceiptNo.Length == 10) //不足10位不做判斷(只判斷正確性)
            {
                _ReceiptNo = ReceiptNo;
            }

            _ReceiptTime = ReceiptTime;
        }

        ~eReceipt()
        {
        }

        static private string Title { get; set; }

        static private string VATNoSeller { get; set; }

        public string ReceiptNo { get { return _ReceiptNo; } }

        public DateTime ReceiptTime { get { return _ReceiptTime; } }

        public string VATNoBuyer { get; set; }

        public string RandomKey { get; set; }

    }
}
