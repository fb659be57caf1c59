/*
 * Store purchase flow: initialize buying, check product IDs, buy, finish with signed data, consume
 * purchases and restore transactions.
 */
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.Models
{
	public interface IStoreController
	{
		void InitBuy();
		void CheckProducts(IEnumerable<string> productIds);
		void BuyCP(string productId);
		void FinishBuyCP(string startId, string signedData);
		void ConsumePurchase(IEnumerable<string> signedData);
		void RestoreTransaction();
	}
}
