// Stand-in for Prime31's IAP combo plugin: the product description the store (IAP.cs) hands back.
namespace Prime31
{
    public class IAPProduct
    {
        public string productId;
        public string title;
        public string price;
        public string description;
        public string currencySymbol;
        public string currencyCode;

        public IAPProduct(string productId, string title, string price, string description, string currencySymbol)
        {
            this.productId = productId;
            this.title = title;
            this.price = price;
            this.description = description;
            this.currencySymbol = currencySymbol;
            currencyCode = string.Empty;
        }

        public override string ToString()
        {
            return string.Format("<IAPProduct> ID: {0}, title: {1}, price: {2}, description: {3}", productId, title, price, description);
        }
    }
}
