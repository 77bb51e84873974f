// Stand-in for Prime31's plug-in error type (own code): the type that a social handler names.
namespace Prime31
{
	public class P31Error
	{
		public string message;
	}
}
