/*
 * Extends IItems with GetItems, which returns the held items as a list.
 */
using System.Collections;

interface IItemList : IItems {
    IList GetItems();
}
