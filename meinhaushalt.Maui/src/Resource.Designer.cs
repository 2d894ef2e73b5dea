namespace meinhaushalt.Maui
{
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
	}
}
