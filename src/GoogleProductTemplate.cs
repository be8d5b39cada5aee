/*
 * Plain string fields for a product record, including its raw JSON text.
 */
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
	public string title;
	public string description;
	public string priceAmountMicros;
	public string priceCurrencyCode;
    public string originalJson;
}
