/// <summary>
/// Options for Game Center leaderboard time span, player scope and data send mode.
/// </summary>
public enum GCBoardTimeSpan {
    TODAY = 0,
    WEEK = 1,
    ALL_TIME = 2
}

public enum GCCollectionType {
    FRIENDS = 0,
    GLOBAL = 1
}

public enum GameCenterDataSendType {
    RELIABLE = 0,
    UNRELIABLE = 1
}
