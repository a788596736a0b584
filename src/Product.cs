namespace vsoftware_comman_api
{
    /// <summary>
    /// The product's details, handed to the dialogs; no member is read.
    /// </summary>
    public class Product
    {
    }
}
