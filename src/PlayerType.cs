// How the player moves: flying (Bird) or walking (Ground).
public enum PlayerType { Bird, Ground }
