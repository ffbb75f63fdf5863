/*
 * ItemForBuying pairs an id with a price. PriceComparer orders such items by ascending price for
 * non-generic IComparer sorts. Casting anything else throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DataClass
{

}

public class PriceComparer : ItemForBuying, IComparer
{
    public int Compare(object x, object y)
    {
        ItemForBuying xx = (ItemForBuying)x;
        ItemForBuying yy = (ItemForBuying)y;
        return xx.price.CompareTo(yy.price);
    }
}

public class ItemForBuying
{
    public int id;
    public int price;
    public ItemForBuying()
    {
    }
    public ItemForBuying(int id, int price)
    {
        this.id = id;
        this.price = price;
    }
}
