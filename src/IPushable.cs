/// <summary>
/// Push contract: Box implements it and returns whether the map accepted its one-cell move in
/// direction pDir.
/// </summary>
public interface IPushable {
    bool MovePossibleInDir(int pDir);
}
