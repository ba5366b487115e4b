/*
 * Eleven menu states; None is 0 and PhotoMode is 10.
 */
using UnityEngine;

public enum MenuState { None, PreGame, Start, Game, Menu, LootBox, Dialog, CheckPoint, Repair, Finish, PhotoMode }
