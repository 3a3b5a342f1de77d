/*
 * Maps coin and cube products to the amount one purchase adds; IAPController's purchase callback
 * adds these amounts to the stored totals.
 */
using UnityEngine;

public class IAPValues
{
    public static int GetQuantity(ProductID pid)
    {
        switch (pid)
        {
            case ProductID.coin_level1:
                return 10000;
            case ProductID.coin_level2:
                return 20000;
            case ProductID.coin_level3:
                return 80000;
            // coin_level4, cube_level4 and every product not listed yield 0.
            case ProductID.coin_level4:
                return 0;
            case ProductID.cube_level1:
                return 6;
            case ProductID.cube_level2:
                return 20;
            case ProductID.cube_level3:
                return 50;
            case ProductID.cube_level4:
                return 0;
            default:
                return 0;
        }
    }
}
