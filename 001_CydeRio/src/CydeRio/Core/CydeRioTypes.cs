namespace CydeRio.Core
{
	// The route numbers: "/2/{id}" opens a content.
	public enum CydeRioTypes
	{
		Content = 2
	}
}
