/*
 * Declares a factory that hands out keywording form instances through GetInstance.
 */
namespace ECMCommander.Interfaces
{
	public interface IKeywordingFormProvider
	{
		IKeywordingForm GetInstance();
	}
}
