/*
 * Purchase items numbered 0 to 5; inserting members renumbers later ones.
 */
using UnityEngine;

public enum InAppPurchase { FreeCheckpoints, CoinPack1, CoinPack2, CoinPack3, CoinPack4, FreeCheckpoints24Offer };
