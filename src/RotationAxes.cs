// The axes that an FPSMouseLook turns.
public enum RotationAxes { MouseXAndY, MouseX, MouseY }
