namespace DorreRen
{
    /// <summary>
    /// A CN to SMTP address mapping row, stored in the smtpcnaddess table.
    /// </summary>
    public class NSSMTPCN
    {
        /// <summary>
        /// The Notes canonical name.
        /// </summary>
        public string cn_address { get; set; } = "";

        /// <summary>
        /// The SMTP address the name stands for.
        /// </summary>
        public string smtp_address { get; set; } = "";
    }
}
