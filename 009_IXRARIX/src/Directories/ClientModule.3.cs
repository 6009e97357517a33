/*
 * Answers yes-or-no questions about a ProcessEntity through the nested StatusChecker class, which
 * also returns one decimal and one string. Each method casts its argument to some other type,
 * passes it through a chain of ClientServices helpers, and compares the final result with a fixed
 * int, bool or char. Four of the checks share a three-step shape: a negated guard on a value
 * derived from the entity, then a numeric comparison of that same value, then a test of a
 * character drawn from a second derived string. The class has no fields, so its methods can be
 * called in any order, on any instance.
 */
#region Using Directives

using System;

#endregion

namespace Directories
{
    /// <summary>
    /// Provides functions specific to the Client module.
    /// </summary>
    internal class ClientModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IActionProviderModule
    {
        /// <summary>
        /// Marked serializable but holds no data. Each answer depends only on the argument and on
        /// what the ClientServices helpers return.
        /// </summary>
        [Serializable]
        private sealed class StatusChecker
        {
            /// <summary>
            /// Returns true only when the negated guard passes, the derived value equals 1, and the
            /// character test succeeds; otherwise it returns false. It differs from IsStatusZero
            /// only in comparing that value with 1 instead of 0.
            /// </summary>
            internal bool CanAcceptCodeOne(ProcessEntity d)
            {
                // Each cast goes through object, which makes it a runtime type check that throws
                // InvalidCastException when d is not of the target type. The same cast and helper
                // chain are evaluated again at every step rather than kept in a local.
                if (!ClientServices.a45c91159d714edfbe10541aedbf3d64.mod(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)))
                {
                    if (ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)).Equals(1))
                    {
                        // The character comes from ClientServices.zz.mce applied to the derived
                        // string and 0. Only a '2' or a '5' yields true: a '2' skips this block
                        // and reaches return true, while any other character is settled by the '5'
                        // test. For example, '5' gives true and '7' gives false.
                        if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('2'))
                        {
                            return ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('5');
                        }

                        return true;
                    }
                }
                // Reached when the guard fails or the derived value is not 1.
                return false;
            }

            internal bool IsStatusOne(ProcessEntity d)
            {
                // Unlike the nested checks, this uses a different helper chain and a single
                // comparison with 1. Despite the names, it is not the counterpart of IsStatusZero.
                return ClientServices.acr.cbde2d1ef4414031bfb3c718623bad1d(ClientServices.ef5d7760cc9d4fafb19e5f26a4c40893.osv(ClientServices.c14b03e86d0d406fae452699972b2dee.e8cf422753a3455b9b1554894df7c79b((bd64f70462374c3f9f62af3f79303c43.__n32e3539cadf4cebea1353f26)(object)d))).Equals(1);
            }

            internal bool IsStatusZero(ProcessEntity d)
            {
                if (!ClientServices.a45c91159d714edfbe10541aedbf3d64.mod(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)))
                {
                    // Same guard and character rule as CanAcceptCodeOne, except that the derived
                    // value must equal 0 here.
                    if (ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)).Equals(0))
                    {
                        if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('2'))
                        {
                            return ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('5');
                        }

                        return true;
                    }
                }
                return false;
            }

            internal bool IsStatusOneWithFlags(ProcessEntity d)
            {
                // Requires the same guard and a derived value of 1 as CanAcceptCodeOne, but
                // accepts a different set of characters afterwards.
                if (!ClientServices.a45c91159d714edfbe10541aedbf3d64.mod(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)))
                {
                    if (ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)).Equals(1))
                    {
                        // Accepts '3', '4', '7' or '8'. Each of the first three skips straight to
                        // return true, and any other character is decided by the '8' test. For
                        // example, '4' gives true and '5' gives false.
                        if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('3'))
                        {
                            if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('4'))
                            {
                                if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('7'))
                                {
                                    return ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('8');
                                }
                            }
                        }

                        return true;
                    }
                }
                return false;
            }

            internal bool IsStatusTwo(ProcessEntity d)
            {
                // Same chain as IsStatusOne, compared with 2 instead of 1.
                return ClientServices.acr.cbde2d1ef4414031bfb3c718623bad1d(ClientServices.ef5d7760cc9d4fafb19e5f26a4c40893.osv(ClientServices.c14b03e86d0d406fae452699972b2dee.e8cf422753a3455b9b1554894df7c79b((bd64f70462374c3f9f62af3f79303c43.__n32e3539cadf4cebea1353f26)(object)d))).Equals(2);
            }

            /// <summary>
            /// Same structure as IsStatusOneWithFlags, except the derived value must be 0 rather
            /// than 1; the character set '3', '4', '7', '8' is unchanged.
            /// </summary>
            internal bool IsStatusZeroWithFlags(ProcessEntity d)
            {
                if (!ClientServices.a45c91159d714edfbe10541aedbf3d64.mod(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)))
                {
                    if (ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.aqp.oqb((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d)).Equals(0))
                    {
                        if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('3'))
                        {
                            if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('4'))
                            {
                                if (!ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('7'))
                                {
                                    return ClientServices.zz.mce(ClientServices.akz.ca26a83c813a4822bf1dad37bb04a70f(ClientServices.ark.dfed0cb4bdb34639a60a1682d6399467(ClientServices.arj.otd((__n46fb33b98ce707d99556f4f6.e8ba48f31304415190bd69f3d0c669d3)(object)d))).ToString(), 0).Equals('8');
                                }
                            }
                        }

                        return true;
                    }
                }
                return false;
            }

            internal decimal GetAmount(ProcessEntity d)
            {
                // Returns whatever decimal the two-helper chain yields. No rounding, range check
                // or default is applied here.
                return ClientServices.alb.nuz(ClientServices.b304963d529041fdae904d0d1536ecf7.af2ea74d1a75419b805b091a1734ab1f((__n4367968d0080a313685f34d9.d93fbec2eaf84bdcb1cf446e60c5a954)(object)d));
            }

            internal bool IsEnabled(ProcessEntity d)
            {
                // The helper result is compared with true through Equals, so any result not equal
                // to true gives false.
                return ClientServices.afx.ncn(ClientServices.apy.onq((__na64aa4dd1143916b30859f90.__nda120c7310b49ce67d28206b)(object)d)).Equals(true);
            }

            internal bool IsFlagSetTwo(ProcessEntity d)
            {
                // Passes the entity itself, uncast, together with a fixed member value to one
                // helper, then lets a second helper compare that result with a boxed 2.
                // IsFlagSetZero and IsFlagSetOne repeat this call and differ only in that
                // constant.
                return ClientServices.d38eb58b8de4472c861b4d6563c99792.a11b04f43abc4b059126cb0120f02aea(ClientServices.ec977c2b3fc84243b31732ce1c12ba54.ce6493a6d8884c4c97d5d0f34bc189b1(d, __na64aa4dd1143916b30859f90.__nda120c7310b49ce67d28206b.__n453a762cfd28b403810dc11b), (object)2);
            }

            internal bool IsFlagSetZero(ProcessEntity d)
            {
                // Same call as IsFlagSetTwo, compared with a boxed 0.
                return ClientServices.d38eb58b8de4472c861b4d6563c99792.a11b04f43abc4b059126cb0120f02aea(ClientServices.ec977c2b3fc84243b31732ce1c12ba54.ce6493a6d8884c4c97d5d0f34bc189b1(d, __na64aa4dd1143916b30859f90.__nda120c7310b49ce67d28206b.__n453a762cfd28b403810dc11b), (object)0);
            }

            internal bool IsFlagSetOne(ProcessEntity d)
            {
                // Same call as IsFlagSetTwo, compared with a boxed 1.
                return ClientServices.d38eb58b8de4472c861b4d6563c99792.a11b04f43abc4b059126cb0120f02aea(ClientServices.ec977c2b3fc84243b31732ce1c12ba54.ce6493a6d8884c4c97d5d0f34bc189b1(d, __na64aa4dd1143916b30859f90.__nda120c7310b49ce67d28206b.__n453a762cfd28b403810dc11b), (object)1);
            }

            /// <summary>
            /// Unlike every other method here, it takes a parameter of another type rather than a
            /// ProcessEntity, and it returns the string produced by passing that argument through
            /// two ClientServices helpers.
            /// </summary>
            internal string GetLabel(__n366dbb801073792beccf9457.ce2b9a21923e4d6cb2fbd7926a56d524 d)
            {
                return ClientServices.a56e44a4dabf4f7aab4edab2029489c9.fd573d8b20534ef49f1a9a37da3af3f8(ClientServices.arb.b9f63b923afb4ed0b45deaad89457f86(d));
            }
        }
    }
}
