/*
 * Holds one store product's identifier and type, plus optional display texts and price, as public
 * serializable fields. The two-argument constructor leaves description, title and price null.
 * ToString prints null fields as empty text, so a product p1 built with only a type shows
 * localizedDescription=, localizedTitle=, price=.
 */
using System;

namespace PELRINO
{
	[Serializable]
	public class ProductDetail
	{
		public ProductDetail(string productIdentifier, ProductType purchasetype)
		{
            this.productIdentifier = productIdentifier;
            this.productType = purchasetype;
        }

        public ProductDetail(string productIdentifier, string localizedDescription, string localizedTitle, string price, ProductType productType)
        {
            this.productIdentifier = productIdentifier;
            this.localizedDescription = localizedDescription;
            this.localizedTitle = localizedTitle;
            this.price = price;
            this.productType = productType;
        }

        public override string ToString()
		{
			return string.Format("[PurchaseBean: productIdentifier={0}, localizedDescription={1}, localizedTitle={2}, price={3}, purchasetype={4}]", 
			                     new object[] { this.productIdentifier, this.localizedDescription, this.localizedTitle, this.price, this.productType });
		}

		public string productIdentifier;

		public string localizedDescription;

		public string localizedTitle;

        /// <summary>
        /// The price is stored as display text, not as a number.
        /// </summary>
        public string price;

		public ProductType productType;
	}
}
