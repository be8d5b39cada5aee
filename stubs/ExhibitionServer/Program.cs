public static class Program
{
	public static int Main(string[] pargs)
	{
		return 0;
	}
}
