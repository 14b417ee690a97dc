/*
 * Pairs a product id with its price, held as a plain object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProductData
{
    public int productId;
    public object price;
}
