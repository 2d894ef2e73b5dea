/*
 * Declares asynchronous retrieval of an About record and a Tipps list, both possibly null.
 */
using Common.Maui.Data;

namespace Common.Maui.Service;

public interface IAboutService
{
    Task<About?> GetAsync();
    Task<List<Tipps>?> GetTipps();
}
