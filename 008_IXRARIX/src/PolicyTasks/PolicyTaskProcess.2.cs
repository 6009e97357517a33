/*
 * Takes the task ids carried by a process named PolicyTaskProcess and handles the matching
 * IES.POLICY_TASK rows. It first builds and hands over a query for rows in the id set whose flag
 * field is 1, together with an Update mode. It then reads the rows in the id set whose flag field
 * is 0. Tasks are grouped into IES.STOP_LIST entities, one per key derived from the task, and are
 * created lazily in a local dictionary. Each task is bound to its stop list, stamped and
 * classified, and then added to a fresh BLANK_PROCESS, which is submitted once after the loop.
 */
namespace PolicyTasks
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Класс задачи распределения задач по полисам по стоп-листам и постановки их в очередь обработки.
    /// </summary>
    internal class PolicyTaskProcess : __nac0c8045707501c2acac156f.__n59f5df3adaaa49846cabfd23
    {
        /// <summary>
        /// Метод выполнения входящих задач.
        /// </summary>
        /// <param name="process">Процесс, по которому обработчик будет выполнять входящие задачи.</param>
        /// <param name="output">Результат выполнения процесса.</param>
        public override void QueuePolicyTasks(RaldaVia.Common.Process process, 
                                              RaldaVia.Common.ProcessOutput output)
        {
            // Only processes whose name matches "PolicyTaskProcess" are handled; any other process
            // leaves the method with no effect.
            if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.ProcessNames.itw
                (process), "PolicyTaskProcess"))
            {
                // The process payload must be a Guid array; the explicit cast throws
                // InvalidCastException for any other type.
                System.Guid[] taskIds = (System.Guid[])AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process);
                EntityQuery resetQuery = new EntityQuery("IES.POLICY_TASK");
                ParameterCollection resetParams = new ParameterCollection();
                // This filter restricts the query to rows whose identifying field is one of
                // taskIds, using the In operator.
                AppServices.f9cedb50089a4a809039f887669accb1.fzk(resetParams, new FilterClause(
                    __n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4.b12e3791e5624bd7810f869da06bfbbf, new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(taskIds), FilterOperator.In));
                // The second filter adds the value 1 on another field, which separates these rows
                // from the ones read later with value 0.
                AppServices.f9cedb50089a4a809039f887669accb1.fzk(resetParams, new FilterClause(
                    __n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4.afb5fddda07a4ce0a3feea4710bf6e5f, new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(1)));
                ((FilterableQuery)resetQuery).__n4ca119b67e91912373f9358f = resetParams;
                AppServices.bb49935e02d24075867b5223ae0f63aa.dd5f91d2afa44649986861e2dd16f2aa(resetQuery, AppServices.d3d324cba38045238513a2cae0b807d5.mrn(this));
                // The first query is passed here together with the Update mode, before the second
                // query is built and enumerated.
                AppServices.e19789f126b142d3a9316728d7d1a177.mrp
                (AppServices.xc.fzr(resetQuery), f9043fde635d430c8282d0daff3c729e.__n48068876f80782f40d67e542.__n2f2654d6fad40f7a329f85bd.Update);
                // This query uses the same id filter as the first one, but with the value 0 on the
                // second field.
                EntityQuery taskQuery = new EntityQuery("IES.POLICY_TASK");
                ParameterCollection taskParams = new ParameterCollection();
                AppServices.f9cedb50089a4a809039f887669accb1.fzk(taskParams, new FilterClause(
                    __n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4.b12e3791e5624bd7810f869da06bfbbf, new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(taskIds), FilterOperator.In));
                AppServices.f9cedb50089a4a809039f887669accb1.fzk(taskParams, new FilterClause(
                __n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4.afb5fddda07a4ce0a3feea4710bf6e5f, new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(0)));
                ((FilterableQuery)taskQuery).__n4ca119b67e91912373f9358f = taskParams;
                AppServices.bb49935e02d24075867b5223ae0f63aa.
                    dd5f91d2afa44649986861e2dd16f2aa(taskQuery, AppServices.bnv.ed9649a5470543c7acb04c5cb77ff79a(this, AppServices.d3d324cba38045238513a2cae0b807d5.mrn(this)));
                // The execution plan built here is the source that the loop below enumerates.
                ExecutionPlan tasks = AppServices.xc.fzr(taskQuery);
                RaldaVia.Common.Process blankProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                AppServices.c385981f29d646738306e1e71d62bff8.itd(blankProcess, true);
                // The cache is local to this call, so stop lists are shared only among tasks
                // handled in the same run.
                Dictionary<string, StopListEntity> stopLists = new Dictionary<string, StopListEntity>();
                // The current time is read once, so every new stop list and every task in this run
                // gets the same timestamp.
                DateTime now = AppServices.efac86758fa34be499638f7366f49fc4.c386833a30b9457e8680ca649d113c6b();
                StopListEntity stopList = null;
                IEnumerator<ActEntry> enumerator = AppServices.xi.db946380298440af9b4a9670db3e6dd6
                    (tasks);
                try
                {
                    while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(enumerator))
                    {
                        __n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4 task = (__n62bae8451c4207238e619031.__n8c5942f658116e332f3476a4)(object)enumerator.Current;
                        // Tasks whose derived key is already cached reuse that stop list;
                        // otherwise a new one is created and then cached under the same key.
                        if (!stopLists.TryGetValue(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.yh.gjq(AppServices.e6ff2714aff743078465144ae829f8ff.gjl(AppServices.
                            baw.af0314e5b6d34f20b92a5c23382c3b98(task)))), out stopList))
                        {
                            stopList = (StopListEntity)(object)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.STOP_LIST", true);
                            AppServices.wy.fzb(AppServices.aud.kgu(stopList), AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.yh.gjq(AppServices.e6ff2714aff743078465144ae829f8ff.gjl(AppServices.baw.af0314e5b6d34f20b92a5c23382c3b98(task)))));
                            // The second field takes a formatted value when the task's related
                            // object exists and its inner value passes the gav check; otherwise it
                            // takes "0".
                            AppServices.wy.fzb(AppServices.aud.kgv(stopList), (object)AppServices.b26a35b09e834f26a2e2be90ea8b88bc.e49aa2a0cae14f94b7aca9cd06a26a42(AppServices.baw.af0314e5b6d34f20b92a5c23382c3b98(task)) != null && !AppServices.xj.gav(AppServices.aa1094ed0eb44d23b49c17c53898ff53.aefb4c7cd9e14b798a38a05faaa3ec53(AppServices.b26a35b09e834f26a2e2be90ea8b88bc.e49aa2a0cae14f94b7aca9cd06a26a42(AppServices.baw.af0314e5b6d34f20b92a5c23382c3b98(task)))) ? AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.aa1094ed0eb44d23b49c17c53898ff53.aefb4c7cd9e14b798a38a05faaa3ec53(AppServices.b26a35b09e834f26a2e2be90ea8b88bc.e49aa2a0cae14f94b7aca9cd06a26a42(AppServices.baw.af0314e5b6d34f20b92a5c23382c3b98(task))))) : "0");
                            AppServices.xa.ad71d81a96cb4fa7868003a2114ae6fe(AppServices.aub.kgm(stopList), now);
                            // The period is built from the two-digit month of now and a
                            // two-character piece of its year.
                            string period = AppServices.ra.eyp(now.Month.ToString("00"), AppServices.wn.d21e7e0b7c2b4e0f8edc1c859fe14cbb(now.Year.ToString(), 2));
                            // The sequence is requested under the name "StopList-" plus the
                            // period, so numbering is kept per period. The "{0:0000}" pattern pads
                            // the result to four digits, so 7 becomes 0007.
                            string number = AppServices.qk.eug("{0:0000}", AppServices.ako.ivn("IES.STOP_LIST", AppServices.qk.eug("StopList-{0}", period)));
                            // The stop list code joins "S", the key, the second field, the period
                            // and the padded number, in that order.
                            AppServices.wy.fzb(AppServices.aud.kgt(stopList), AppServices.ca010f08d08c491781005de03b717ce5.hee("S{0}{1}{2}{3}", new object[]
                            {
                                AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.aud.kgu(stopList)), AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.aud.kgv(stopList)), period, number
                            }));
                            AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bnw.ecda9e375b6249b79b0133c05688ac97(stopList), 0);
                            // The key expression repeats the lookup in the TryGetValue test, so
                            // later tasks with the same key find this entry.
                            stopLists.Add(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.yh.gjq(AppServices.e6ff2714aff743078465144ae829f8ff.gjl(AppServices.baw.af0314e5b6d34f20b92a5c23382c3b98(task)))), stopList);
                        }
                        // Either branch binds the task to a stop list; the branch taken depends on
                        // whether the cached or created reference is null.
                        if ((object)stopList == null)
                        {
                            AppServices.a97ad44492544ddf8338ca3bb5079ff2.e67f448eb54a4acea13dd722d97d4b34(task, (StopListEntity)(object)AppServices.akv.iwn(stopList));
                        }
                        else
                        {
                            AppServices.a97ad44492544ddf8338ca3bb5079ff2.e67f448eb54a4acea13dd722d97d4b34(task, stopList);
                        }

                        // The task's date field gets the shared timestamp.
                        AppServices.xa.ad71d81a96cb4fa7868003a2114ae6fe(AppServices.bay.ldn(task), now);
                        // Tasks with code "П022" get "2.4" and tasks with "П021" get "2.2"; tasks
                        // with any other code keep their current value.
                        if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.bax.ldl(AppServices.b031040b8fbc495f9b55b7b7f3a72fb6.ldj(task))), "П022"))
                        {
                            AppServices.wy.fzb(AppServices.e352c72caa624f8e813aee81fa26322b.mru(task), "2.4");
                        }
                        else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.bax.ldl(AppServices.b031040b8fbc495f9b55b7b7f3a72fb6.ldj(task))), "П021"))
                        {
                            AppServices.wy.fzb(AppServices.e352c72caa624f8e813aee81fa26322b.mru(task), "2.2");
                        }

                        // Each processed task contributes one item to blankProcess, which collects
                        // the whole batch.
                        AppServices.d3b5038a38864004850c1108a5254294.iuk(blankProcess, AppServices.ake.ee2b690bdc8d4164b4c2457561d2879e(task));
                    }
                }
                finally
                {
                    // The finally block releases the enumerator even if handling a task throws. In
                    // that case blankProcess is never submitted.
                    if (enumerator != null)
                    {
                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(enumerator);
                    }
                }

                // The collected batch is submitted once, after every task has been handled.
                AppServices.abm.b9a05ddae9c14332956a28a7cb2480fd(blankProcess);
            }
        }
    }
}
