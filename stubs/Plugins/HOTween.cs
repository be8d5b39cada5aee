// Stand-in for HOTween: only its namespace, which the UI scripts import; nothing in it is called.
namespace Holoville.HOTween
{
	public static class HOTween { }
}
