/// <summary>
/// Tracks a parse position and a finished flag, each read and set through paired overloads.
/// </summary>
internal sealed class ParseState
{
	private int position;

	private bool finished;

	public int Position()
	{
		return position;
	}

	public void Position(int value)
	{
		position = value;
	}

	public bool Finished()
	{
		return finished;
	}

	public void Finished(bool value)
	{
		finished = value;
	}
}
