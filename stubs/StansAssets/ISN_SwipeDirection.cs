// Stand-in for Stan's Assets' iOS Native swipe direction, sent to ISN_GestureRecognizer as a number.
public enum ISN_SwipeDirection { Left, Right, Up, Down }
