/*
 * Parses numeric swipe strings into ISN_SwipeDirection values and raises OnSwipe on a singleton
 * kept across scenes.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;

public class ISN_GestureRecognizer : Singleton<ISN_GestureRecognizer> {
  /// <summary>
  /// The empty default handler lets OnSwipe fire without a null check.
  /// </summary>
  public event Action<ISN_SwipeDirection> OnSwipe = delegate {
  };

  void Awake() {
    DontDestroyOnLoad(gameObject);
  }


  void OnSwipeAction(string data) {
    var dirId = Convert.ToInt32(data);
    OnSwipe((ISN_SwipeDirection)dirId);
  }
}
