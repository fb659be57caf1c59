/*
 * Lets a type receive a value of type T through SetData.
 */
namespace FennoRo.Models
{
	internal interface IMockData<T>
	{
		void SetData(T data);
	}
}
