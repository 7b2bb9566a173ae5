/*
 * Defines Siparis as a contract with a single parameterless execute method.
 */
using UnityEngine;

namespace DoFactory
{
    public interface Siparis
    {
        void execute();
    }
}
