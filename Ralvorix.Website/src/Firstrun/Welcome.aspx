<%@ Page Language="C#" AutoEventWireup="false" %>

<div id="firstrunWelcome" class="firstrunTopic">
    <h3>Welcome to Lan<span style="color: #FF8A00;">sweeper</span>!</h3>
    <div id="firstrunWelcomeText">
        <p>
            This wizard guides you through the process of unlocking your Ralvorix installation, configuring your login and setting up the initial scanning configuration.
        </p>
        <p>
            You can always change these settings at a later time or submit additional network segments for scanning.
        </p>
    </div>
</div>
