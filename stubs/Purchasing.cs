// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that can't be reached here:
// its catalog is empty, so nothing is for sale and nothing is ever bought.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class IAPButton
    {
        public class IAPButtonStoreManager
        {
            private readonly List<string> catalog = new List<string>();

            public static IAPButtonStoreManager Instance { get; } = new IAPButtonStoreManager();

            public bool HasProductInCatalog(string productID)
            {
                return catalog.Contains(productID);
            }
        }
    }
}
