/// <summary>
/// Entry, exit and per-frame callbacks for a state, each empty by default.
/// </summary>
public interface IState
{
    void OnEnter() { }
    void OnExit() { }
    void OnUpdate() { }
}
