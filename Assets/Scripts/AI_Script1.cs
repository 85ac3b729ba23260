/// <summary>
/// The second kind of rival; it drives as AI_Script does.
/// </summary>
public class AI_Script1 : AI_Script {
}
